/*
 * Represents a kite-shaped area as a four-point polygon: the apex at a position, two wing points
 * at the set distance on bearing ± half-width, and a tip on the bearing itself. Every setter that
 * changes the geometry rebuilds the cached polygon, and drawing and containment delegate to it.
 * The descriptor round-trips all the fields.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
	/// <summary>
	/// Kite-shaped area spanning a bearing from a position.
	/// </summary>
	[Serializable]
	public class KiteDart : GlobeArea
	{
		#region Implementation
		GlobePoint _Position;
		Angle _Bearing;
		Distance _Dist;
		Angle _HalfWidth;
		Polygon _Polygon;
		bool _DrawBearing;
		#endregion
		#region Constructors
		/// <summary>
		/// Draw and Contains need the polygon, which stays unset until Descriptor or a geometry
		/// setter runs.
		/// </summary>
		public KiteDart()
		{
		}
		public KiteDart(GlobePoint position, Angle bearing, Distance dist)
			:this(position, bearing, dist, false) {}
		public KiteDart(GlobePoint position, Angle bearing, Distance dist, bool outside)
			:base(outside)
		{
			_Position = position;
			_Bearing = bearing;
			_Dist = dist;
			// The 90° default puts the wing points abeam of the bearing. Only HalfWidth or the
			// descriptor changes it.
			_HalfWidth = Angle.Deg(90);
			CalculatePolygon();
		}
		#endregion
		#region Properties
		public override string Descriptor
		{
			get
			{
				// Fields in order are the outside flag, curve number, latitude and longitude in
				// degrees, bearing, distance in NM and half-width. "R" lets the doubles
				// round-trip, and the setter reads the same indices.
				return String.Format("K+{0}+{1}+{2:R}+{3:R}+{4:R}+{5:R}+{6:R}",
					_Outside, (int)_Curve, _Position.LatDeg, _Position.LonDeg,
					_Bearing.InDeg, _Dist.InNM, _HalfWidth.InDeg);
			}
			set 
			{
				GeometryDescriptor tok = new GeometryDescriptor(value);
				_Outside = tok.GetBool(0);
				_Curve = (Curve)tok.GetInt(1);
				// Degrees are divided by RadToDeg to give the radians GlobePoint takes.
				_Position = new GlobePoint(tok.GetDouble(2)/Angle.RadToDeg, tok.GetDouble(3)/Angle.RadToDeg);
				_Bearing.InDeg = tok.GetDouble(4);
				_Dist.InNM = tok.GetDouble(5);
				_HalfWidth.InDeg = tok.GetDouble(6);
				CalculatePolygon();
			}
		}
		public Distance Dist
		{
			get {return _Dist;}
			set
			{
				_Dist = value;
				CalculatePolygon();
			}
		}
		public Angle HalfWidth
		{
			get {return _HalfWidth;}
			set
			{
				_HalfWidth = value;
				CalculatePolygon();
			}
		}
		public bool DrawBearing
		{
			get {return _DrawBearing;}
			set {_DrawBearing = value;}
		}
		#endregion
		#region Methods
		private void CalculatePolygon()
		{
			// Always uses great-circle math, regardless of _Curve.
			IGlobeCalc calc = GlobeCalc.Instance(Curve.GreatCircle);
			GlobePoint g2 = calc.Travel(_Position, _Bearing-_HalfWidth, _Dist);
			GlobePoint g3 = calc.Travel(_Position, _Bearing, _Dist);
			GlobePoint g4 = calc.Travel(_Position, _Bearing+_HalfWidth, _Dist);
			_Polygon = new Polygon(_Position, g2, g3, g4);
		}
		public override void Draw(IGlobeContext g)
		{
			_Polygon.Draw(g);
			if(_DrawBearing)
				g.DrawLine(_Position, _Polygon.GlobePoints[2], -1);
		}
		public override bool Contains(GlobePoint p)
		{
			// XOR with _Outside inverts the test for outside areas.
			return _Polygon.Contains(p) ^ _Outside;
		}
		public override GlobePoint Position
		{
			get {return _Position;}
			set 
			{
				_Position = value;
				CalculatePolygon();
			}
		}
		public override Angle Bearing
		{
			get {return _Bearing;}
			set
			{
				_Bearing = value;
				CalculatePolygon();
			}
		}
		#endregion
	}
}
