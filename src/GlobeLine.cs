/*
 * Models a segment between two globe positions, measured along the chosen curve kind, with a
 * margin that widens it into a corridor for hit testing. Length, the bearings, MoveP1 and the
 * bearing setter all ask the shared calculator for that curve. The descriptor stores both ends in
 * radians, then the curve and the margin.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
	/// <summary>
	/// Line between two positions.
	/// </summary>
	/// <remarks>Bearing is to destination (P2).</remarks>
	public class GlobeLine: IGeometry
	{
		GlobePoint _P1;
		GlobePoint _P2;
		Curve _Curve;
		Distance _Margin;
		public GlobeLine(): base()
		{
		}
		public GlobeLine(GlobePoint pos1, GlobePoint pos2)
		{
			_P1 = new GlobePoint(pos1);
			_P2 = new GlobePoint(pos2);
		}
		public string Descriptor
		{
			get
			{
				return string.Format
					("L+{0:R}+{1:R}+{2:R}+{3:R}+{4}+{5}",
						 _P1.Lat, _P1.Lon, _P2.Lat, _P2.Lon,
						 (int)_Curve, _Margin.InNM);
			}
			set
			{
				GeometryDescriptor desc = new GeometryDescriptor(value);
				_P1 = new GlobePoint(desc.GetDouble(0),desc.GetDouble(1));
				_P2 = new GlobePoint(desc.GetDouble(2),desc.GetDouble(3));
				_Curve = (Curve)desc.GetInt(4);
				_Margin =Distance.NM(desc.GetDouble(5));
			}
		}
		//IGeometry
		public Curve Curve
		{
			get { return _Curve; }
			set { _Curve = value; }
		}
		public Distance Margin
		{
			get { return _Margin; }
			set { _Margin = value; }
		}
		public Distance Length()
		{
			return GlobeCalc.Instance(_Curve).Length(_P1,_P2);
		}
		public Angle BearingTo()
		{
			return GlobeCalc.Instance(_Curve).Course(_P1,_P2);
		}
		public Angle BearingFrom()
		{
			return GlobeCalc.Instance(_Curve).Course(_P2,_P1);
		}
		public void Draw(IGlobeContext g)
		{
			g.DrawLine(_P1,_P2,-1);
		}
		public bool Contains(GlobePoint p)
		{
			Distance xtd,atd;
			IGlobeCalc calc = GlobeCalc.Instance(_Curve);
			calc.TrackDistance(_P1,_P2,p,out xtd,out atd);
			double t = atd.InMeters;
			double m = _Margin.InMeters;
			// A point is inside when its cross-track distance is under the margin and its
			// along-track distance lies between -margin and length+margin, so the corridor extends
			// past both ends; with a zero margin nothing is inside.
			bool inside = Math.Abs(xtd.InMeters) < m &&
				t >  -m  && t < calc.Length(_P1,_P2).InMeters + m;
			return inside;
		}
		#region IPosition
		public GlobePoint Position
		{
			get { return _P1; }
			set { _P1 = value; }
		}
		public GlobePoint Position2
		{
			get { return _P2; }
			set { _P2 = value; }
		}
		public Angle Bearing
		{
			get { return BearingTo(); }
			set
			{
				IGlobeCalc calc = GlobeCalc.Instance(_Curve);
				// Setting the bearing keeps P1 and the current length and moves P2 along the new
				// bearing.
				_P2 = calc.Travel(_P1,value,Length());
			}
		}
		#endregion
		public void MoveP1(GlobePoint pos1)
		{
			IGlobeCalc calc = GlobeCalc.Instance(_Curve);
			// Course and length are read before P1 changes, so the whole line moves with its shape
			// kept.
			Angle bearing = calc.Course(_P1,_P2);
			Distance len = calc.Length(_P1,_P2);
			_P1 = pos1;
			_P2 = calc.Travel(_P1,bearing,len);
		}
	}
}
