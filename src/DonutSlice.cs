/*
 * Describes a ring-shaped slice: points beyond an inner radius and within the outer radius, inside
 * the bearing range, with the result inverted by the outside flag. Sector and Circle supply the
 * outer radius, bearing, half width and the circle and sector tests. Only the inner radius is
 * added here, and drawing traces one polygon around the slice.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
	public class DonutSlice: Sector
	{
		Distance _MinRadius;
		public DonutSlice() : base() {}
		public DonutSlice(GlobePoint center,Distance minRadius,Distance maxRadius,bool outside) :
			base(center,maxRadius,outside)
		{
			HalfWidth = Angle.Deg(180);
			Bearing = Angle.Zero;
			_MinRadius = minRadius;
		}
		public override string Descriptor
		{
			get
			{
				return string.Format("D+{0}+{1}+{2:R}+{3:R}+{4:R}+{5:R}+{6:R}+{7:R}",
							 _Outside,(int)_Curve,Position.LatDeg,Position.LonDeg,
							 Radius.InNM,_MinRadius.InNM,HalfWidth.InDeg,Bearing.InDeg);
			}
			set
			{
				GeometryDescriptor desc = new GeometryDescriptor(value);
				_Outside = desc.GetBool(0);
				_Curve = (Curve)desc.GetInt(1);
				Position = new GlobePoint(desc.GetDouble(2) / Angle.RadToDeg,desc.GetDouble(3) / Angle.RadToDeg);
				Radius = Distance.NM(desc.GetDouble(4));
				_MinRadius.InNM = desc.GetDouble(5);
				HalfWidth = Angle.Deg(desc.GetDouble(6));
				Bearing = Angle.Deg(desc.GetDouble(7));
			}
		}
		public Distance MinRadius
		{
			get { return _MinRadius; }
			set { _MinRadius = value; }
		}
		public override bool Contains(GlobePoint p)
		{
			return (InCircle(p,Radius) && (!InCircle(p,_MinRadius)) && InSector(p)) ^ _Outside;
		}
		public override void Draw(IGlobeContext g)
		{
			IGlobeCalc calc = GlobeCalc.Instance(Curve.GreatCircle);
			// Each half of the array holds width = 2n+1 arc points plus slices connector points,
			// with the outer side first and then the inner side; for example, a half width of 90
			// gives n = 18 and 37 arc points per side.
			int n = (int)HalfWidth.InDeg / 5;
			int slices = Convert.ToInt32(Radius.InNM / g.DistortionLimit.InNM);
			int midPoints = 2*n+1;
			int width = midPoints + slices;
			GlobePoint[] points = new GlobePoint[2 * width];
			int outerPnt = n;
			int innerPnt = width + n;
			points[outerPnt] = calc.Travel(Position,Bearing,Radius);
			points[innerPnt] = calc.Travel(Position,Bearing,MinRadius);
			double inc = HalfWidth.InDeg / n;
			// Outer arc points run from Bearing - HalfWidth to Bearing + HalfWidth and inner ones
			// run the other way, so the outline goes round the slice once without crossing itself.
			for(int i = 1; i <= n; i++)
			{
				Angle bear = Angle.Deg(i * inc);
				points[outerPnt-i] = calc.Travel(Position,Bearing - bear,Radius);
				points[outerPnt+i] = calc.Travel(Position,Bearing + bear,Radius);
				points[innerPnt+i] = calc.Travel(Position,Bearing - bear,MinRadius);
				points[innerPnt-i] = calc.Travel(Position,Bearing + bear,MinRadius);
			}
			// Connector points fill the index range between the end of the outer arc and the start
			// of the inner arc, and the last range runs from the end of the inner arc back to
			// point 0.
			GlobePoint[] leftPoints = calc.IntermediatePositions
				(points[midPoints-1],points[midPoints+slices],slices,false);
			for(int i = 0; i < slices; i++)
			{
				points[midPoints+i] = leftPoints[i];
			}
			int lastInnerPnt = 2 * midPoints + slices - 1;
			GlobePoint[] rightPoints = calc.IntermediatePositions
				(points[lastInnerPnt],points[0],slices,false);
			for(int i = 0; i < slices; i++)
			{
				points[lastInnerPnt+1+i] = rightPoints[i];
			}
			g.DrawPolygon(points);
			if(DrawBearing)
			{
				g.DrawLine(points[innerPnt],points[outerPnt],-1);
			}
		}
	}
}
