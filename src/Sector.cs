/*
 * Extends Circle to a pie-shaped area: points within the radius whose great-circle course from the
 * center lies within the half width of the bearing, inverted when the outside flag is set. Below
 * the context's distortion limit it is drawn as a pie; otherwise it is drawn as a polygon of arc
 * points and connector points through the center.
 */
using System;
using System.Drawing;

namespace Torrimex.Navsuite.Geo
{
	/// <summary>
	/// Sector - a type of circle filled only on the arc.
	/// </summary>
	public class Sector: Circle
	{
		Angle _HalfWidth;
		Angle _Bearing;
		bool _DrawBearing;
		
		public Sector() : base() {}
		
		public Sector(GlobePoint center,Distance radius): this(center,radius,false) {}

		public Sector(GlobePoint center,Distance radius, bool outside): base(center,radius,outside)
		{
			// A half width of 180 degrees covers every bearing, so a new sector behaves like a
			// full circle.
			_HalfWidth = Angle.Deg(180);
			_Bearing = Angle.Zero;
		}
		public override string Descriptor
		{
			get
			{
				return string.Format("S+{0}+{1}+{2:R}+{3:R}+{4:R}+{5:R}+{6:R}",
				_Outside,(int)_Curve,Position.LatDeg,Position.LonDeg,Radius.InNM,
				_HalfWidth.InDeg,_Bearing.InDeg);
			}
			set
			{
				GeometryDescriptor desc = new GeometryDescriptor(value);
				_Outside = desc.GetBool(0);
				_Curve = (Curve)desc.GetInt(1);
				Position = new GlobePoint(desc.GetDouble(2) / Angle.RadToDeg, desc.GetDouble(3) / Angle.RadToDeg);
				Radius = Distance.NM(desc.GetDouble(4));
				_HalfWidth.InDeg = desc.GetDouble(5);
				_Bearing.InDeg = desc.GetDouble(6);
			}
		}
		public Angle HalfWidth
		{
			get { return _HalfWidth; }
			set { _HalfWidth = value; }
		}
		public bool DrawBearing
		{
			get { return _DrawBearing; }
			set { _DrawBearing = value; }
		}
		public override void Draw(IGlobeContext g)
		{
			IGlobeCalc calc = GlobeCalc.Instance(Curve.GreatCircle);
			if(Radius.InNM < g.DistortionLimit.InNM)
			{
				Distance diameter = Distance.NM(Radius.InNM*2);
				Point p = g.ToDev(Position);
				int width = g.LonPixels(Position,diameter);
				int height = g.LatPixels(Position,diameter);
				int x = p.X - width/2;
				int y = p.Y - height/2;
				// DrawPie measures angles clockwise from the x axis while bearings count from
				// north, so 90 is subtracted; for example, bearing 45 with half width 30 starts at
				// -75 and sweeps 60.
				int start = Convert.ToInt32(Bearing.InDeg - _HalfWidth.InDeg) - 90;
				int sweep = Convert.ToInt32(_HalfWidth.InDeg*2);
				g.Graphics.DrawPie(g.Pen, x, y, width, height, start, sweep);
				if(_DrawBearing)
				{
					GlobePoint brn = calc.Travel(Position,Bearing,Radius);
					g.DrawLine(Position,brn,0);
				}
			}
			else
			{
				// Arc points are spaced HalfWidth/n degrees apart, where n counts whole 5-degree
				// steps; for example, 60 degrees gives n = 12 and 25 arc points.
				int n = (int)HalfWidth.InDeg/5;
				int width = (n*2)+1;
				int slices = Convert.ToInt32(Radius.InNM / g.DistortionLimit.InNM);
				double inc = HalfWidth.InDeg / n;
				// Layout: width arc points, then slices points toward the center, the center
				// itself, then slices points back toward the first arc point.
				GlobePoint[] points = new GlobePoint[width + 2*slices + 1];
				points[n] = calc.Travel(Position,Bearing,Radius);
				for(int i = 1; i <= n; i++)
				{
					Angle bear = Angle.Deg(i * inc);
					points[n-i] = calc.Travel(Position,Bearing - bear,Radius);
					points[n+i] = calc.Travel(Position,Bearing + bear,Radius);
				}
				GlobePoint[] leftPoints = calc.IntermediatePositions(points[width-1],Position,slices,false);
				for(int i = 0; i < slices; i++)
				{
					points[width+i] = leftPoints[i];
				}
				points[width+slices] = Position;
				GlobePoint[] rightPoints = calc.IntermediatePositions(Position,points[0],slices,false);
				for(int i = 0; i < slices; i++)
				{
					points[width+slices+1+i] = rightPoints[i];
				}

				g.DrawPolygon(points);
				if(_DrawBearing)
				{
					g.DrawLine(Position,points[n],-1);
				}
			}
		}
		public override bool Contains(GlobePoint p)
		{
			return (InCircle(p,Radius) && InSector(p)) ^ _Outside;
		}
		protected bool InSector(GlobePoint p)
		{
			Angle sectorBearing = Bearing;
			Angle posBearing = GlobeCalc.Instance(Curve.GreatCircle).Course(Position,p);
			Angle diff = posBearing - sectorBearing;
			// The bearing difference is wrapped with To180 and made absolute before it is compared
			// with the half width.
			diff.To180();
			diff.Abs();
			Angle between = _HalfWidth - diff;
			// The comparison is strict, so a course exactly on the edge of the half width is
			// outside.
			return between.InDeg > 0;
		}
		#region IPosition
		public override Angle Bearing
		{
			get { return _Bearing; }
			set { _Bearing = value; }
		}
		#endregion
	}
}
