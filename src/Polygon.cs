using System;
using System.Drawing;
using System.Text;

namespace Torrimex.Navsuite.Geo
{
	/// <summary>
	/// Polygon of GlobePoint's
	/// </summary>
	[Serializable]
	public class Polygon : GlobeArea
	{
		protected GlobePoint _Position;
		protected Angle _Bearing;
		protected GlobePoint[] _Points;
		
		#region Constructors
		/// <summary>
		/// Creates a new inside polygon.
		/// </summary>
		public Polygon()
		{
		}
		/// <summary>
		/// Creates a new inside polygon using the specified points.
		/// </summary>
		/// <param name="points">The points to be used for the polygon.</param>
		public Polygon(params GlobePoint[] points) : this(points, false) {}
		/// <summary>
		/// Creates a new inside or outside polyon using the specified points and orientation.
		/// </summary>
		/// <param name="points">The points to be used for the polygon.</param>
		/// <param name="outside">True if this polygon is an outside polygon, otherwise, false.</param>
		public Polygon(GlobePoint[] points, bool outside)
			: base(outside)
		{
			if(points.Length<3)
				throw new ArgumentException("Polygon must have at least 3 points");
			_Points = points;
			_Position = points[0];
			_Bearing = Angle.Zero;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets/Sets the polygon descriptor. Implementation of IGeometry.
		/// </summary>
		public override string Descriptor
		{
			// Layout is "G+posLat+posLon+bearing" followed by lat+lon pairs, all in degrees. The
			// "R" format keeps doubles round-trippable.
			get 
			{
				StringBuilder buff = new StringBuilder();
				buff.AppendFormat("G+{0:R}+{1:R}+{2:R}", _Position.LatDeg, _Position.LonDeg, _Bearing.InDeg);
				for(int i=0; i<_Points.Length; i++)
					buff.Append('+').Append(_Points[i].LatDeg.ToString("R")).Append('+')
						.Append(_Points[i].LonDeg.ToString("R"));
				return buff.ToString();
			}
			set
			{
				GeometryDescriptor tok = new GeometryDescriptor(value);
				_Position = new GlobePoint(
					tok.GetDouble(0)/Angle.RadToDeg, 
					tok.GetDouble(1)/Angle.RadToDeg);
				_Bearing.InDeg = tok.GetDouble(2);
				// Fields after the first three are read as lat/lon pairs. An odd leftover field is
				// dropped, and the 3-point minimum of the constructor is not enforced here.
				_Points = new GlobePoint[(tok.Count-3)/2];
				int j=0;
				for(int i=3; i<tok.Count; i+=2)
				{
					_Points[j++] = new GlobePoint(
						tok.GetDouble(i)/Angle.RadToDeg, 
						tok.GetDouble(i+1)/Angle.RadToDeg);
				}
			}
		}
		/// <summary>
		/// Gets a clone of the GlobePoint array.
		/// </summary>
		public GlobePoint[] GlobePoints
		{get{return (GlobePoint[])_Points.Clone();}}
		#endregion
		#region Methods
		/// <summary>
		/// Defines the position of this polygon.
		/// </summary>
		/// <param name="pos">The position.</param>
		public void DefinePosition(GlobePoint pos)
		{
			_Position = pos;
		}
		/// <summary>
		/// Defines the bearing of this polygon.
		/// </summary>
		/// <param name="a">The bearing.</param>
		public void DefineBearing(Angle a)
		{
			_Bearing = a;
		}
		/// <summary>
		/// Draws the polygon. Implementation of IGeometry,
		/// </summary>
		/// <param name="g">The globe context.</param>
		public override void Draw(IGlobeContext g)
		{
			g.DrawPolygon(GlobePoints);
		}
		/// <summary>
		/// Gets/Sets the position of this polygon.
		/// </summary>
		public override GlobePoint Position
		{
			get {return _Position;}
			// Moves the shape rigidly by keeping each vertex's course and distance from the old
			// position. _Position must still hold the old value during the loop, so it is assigned
			// last.
			set 
			{
				IGlobeCalc calc = GlobeCalc.Instance(_Curve);
				for(int i=0; i<_Points.Length; i++)
				{
					GlobePoint pos = _Points[i];
					Angle crs = calc.Course(_Position, pos);
					Distance dist = calc.Length(_Position, pos);
					_Points[i] = calc.Travel(value, crs, dist);
				}
				_Position = value;
			}
		}
		/// <summary>
		/// Gets/Sets the rotation of this polygon.
		/// </summary>
		public override Angle Bearing
		{
			get {return _Bearing;}
			set 
			{
				// Rotates by the difference from the current bearing rather than to an absolute
				// value, so repeated sets do not accumulate.
				IGlobeCalc calc = GlobeCalc.Instance(_Curve);
				Angle amt = value - _Bearing;
				for(int i=0; i<_Points.Length; i++)
				{
					GlobePoint pos = _Points[i];
					Angle crs = calc.Course(_Position, pos);
					Distance dist = calc.Length(_Position, pos);
					_Points[i] = calc.Travel(_Position, crs+amt, dist);
				}
				_Bearing = value;
			}
		}
		/// <summary>
		/// Calculates if the point is inside the polygon. Implementation of IGeometry.
		/// </summary>
		/// <param name="p">The point to be tested.</param>
		/// <returns>True if the point lies inside the polygon, otherwise, false.</returns>
		public override bool Contains(GlobePoint p)
		{
			return PointInPolygon(p) ^ _Outside;
		}
		/// <summary>
		/// Calculates if the point lies within the polygon.
		/// </summary>
		/// <param name="p">The point to be tested.</param>
		/// <returns>True if the point lies within this polygon, otherwise, false.</returns>
		public bool PointInPolygon(GlobePoint p)
		{
			IGlobeCalc calc = GlobeCalc.Instance(_Curve);
			int j = 0;
			bool inside = false;
			Angle lonAngle = Angle.Rad(p.Lon);
			for(int i=0; i<_Points.Length; i++)
			{
				j++;
				if (j==_Points.Length) j=0;
				GlobePoint p1 = _Points[i];
				GlobePoint p2 = _Points[j];
				Angle lonDelta = lonAngle-p1.LonAngle;
				lonDelta.To180();
				bool b1 = lonDelta.InDeg < 0;
				lonDelta = lonAngle-p2.LonAngle;
				lonDelta.To180();
				bool b2 = lonDelta.InDeg < 0;
				if (!b1 && b2)
				{
					Distance xtd=calc.CrossTrackDistance(p1, p2, p);
					if(xtd.InNM>0)
						inside = !inside;
				}
				else if (b1 && !b2)
				{
					Distance xtd=calc.CrossTrackDistance(p1, p2, p);
					if(xtd.InNM < 0)
						inside = !inside;
				}
			}
			return inside;
		}

		/// <summary>
		/// Returns true if the specified point is inside the polygon.
		/// </summary>
		/// <param name="p">The point to be tested.</param>
		/// <param name="poly">The polygon vertices.</param>
		/// <returns>
		/// true if the specified point is inside the polygon, otherwise, false.
		/// </returns>
		public static bool PointInPolygon(Point p, Point[] poly)
		{ 
			int i, j=0;
			bool inside = false;
			int X=p.X;
			int Y=p.Y;
			for (i=0; i<poly.Length; i++)
			{
				j++;
				if (j==poly.Length) j=0;
				if ((((poly[i].Y<Y) && (poly[j].Y>=Y)) || ((poly[j].Y<Y) && (poly[i].Y>=Y))) &&
					(poly[i].X + (float)(Y - poly[i].Y) / (poly[j].Y - poly[i].Y) * (poly[j].X - poly[i].X) < X))
					inside = !inside;
			}
			return inside;
		}
		#endregion
	}
}
