/*
 * Converts globe geometry into device point arrays for drawing through a globe context. Symbol
 * shapes are laid out in pixels around a position mapped with ToDev. Circles, arcs and refined
 * polygons are first sampled on the globe with the calculator for the context's curve, then
 * mapped. The stored context supplies the projection, curve and distortion limit.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Torrimex.Navsuite.Geo
{
	/// <summary>
	/// Builds device point arrays for shapes drawn on a globe context.
	/// </summary>
	public class PolygonFactory
	{
		private IGlobeContext _Ctx;
		public PolygonFactory(IGlobeContext g)
		{
			_Ctx = g;
		}
		public Point[] ArrowHead(GlobePoint head, int size, Angle angle)
		{
			Point c = _Ctx.ToDev(head);
			return ArrowHead(c, size, angle);
		}
		/// <summary>
		/// Unrotated, the tip is at c with the wings size pixels below and half a size to each
		/// side, plus a notch at half depth. The matrix then rotates all four points about the tip
		/// by the angle in degrees. For example, size 10 gives offsets (0,0), (5,10), (0,5) and
		/// (-5,10).
		/// </summary>
		public Point[] ArrowHead(Point c, int size, Angle angle)
		{
			Point[] pts = new Point[4];
			pts[0] = c;
			int half = size / 2;
			pts[1] = new Point(c.X + half, c.Y + size);
			pts[2] = new Point(c.X, c.Y + half);
			pts[3] = new Point(c.X - half, c.Y + size);
			Matrix m = new Matrix();
			m.RotateAt((float)angle.InDeg, c);
			m.TransformPoints(pts);
			m.Dispose();
			return pts;
		}
		public Point[] Triangle(GlobePoint center, float side)
		{
			Point[] pts = new Point[3];
			Point c = _Ctx.ToDev(center);
			// side/1.732 is the circumradius of an equilateral triangle. The base sits half a
			// radius below the centre and the apex one radius above it. For example, side 20 gives
			// a radius of about 11.5, a base 6 pixels down and an apex 12 pixels up.
			float radius = side / 1.732f;
			int halfSide = Convert.ToInt32(0.5f * side);
			int baseY = c.Y + Convert.ToInt32(radius / 2f);
			pts[0] = new Point(c.X - halfSide, baseY);
			pts[1] = new Point(c.X + halfSide, baseY);
			pts[2] = new Point(c.X, c.Y - Convert.ToInt32(radius));
			return pts;
		}
		public Point[] Rectangle(GlobePoint pos, int hAlign, int vAlign, Size size)
		{
			Point c = _Ctx.ToDev(pos);
			int left, right;
			// An alignment of 0 centres on the point, a positive value extends right or down from
			// it, and a negative value extends left or up. Centring an odd size loses a pixel; for
			// example, width 5 spans c-2 to c+2.
			if(hAlign == 0)
			{
				left = c.X - size.Width / 2;
				right = c.X + size.Width / 2;
			}
			else if(hAlign > 0)
			{
				left = c.X;
				right = c.X + size.Width;
			}
			else
			{
				left = c.X - size.Width;
				right = c.X;
			}
			int top, bottom;
			if(vAlign == 0)
			{
				top = c.Y - size.Height / 2;
				bottom = c.Y + size.Height / 2;
			}
			else if(vAlign > 0)
			{
				top = c.Y;
				bottom = c.Y + size.Height;
			}
			else
			{
				top = c.Y - size.Height;
				bottom = c.Y;
			}
			Point[] pts = new Point[4];
			pts[0] = new Point(left, top);
			pts[1] = new Point(right, top);
			pts[2] = new Point(right, bottom);
			pts[3] = new Point(left, bottom);
			return pts;
		}
		public Point[] Diamond(GlobePoint center, Size size)
		{
			Point c = _Ctx.ToDev(center);
			int halfWidth = size.Width / 2;
			int halfHeight = size.Height / 2;
			Point[] pts = new Point[4];
			pts[0] = new Point(c.X, c.Y - halfHeight);
			pts[1] = new Point(c.X + halfWidth, c.Y);
			pts[2] = new Point(c.X, c.Y + halfHeight);
			pts[3] = new Point(c.X - halfWidth, c.Y);
			return pts;
		}
		public Point[] PseudoCircle(GlobePoint center, Distance radius, int n)
		{
			Point[] pts = new Point[n];
			// Points sit at equal bearings starting from 0°, each at the given radius. n of zero
			// yields an empty array.
			double step = 360.0 / n;
			IGlobeCalc calc = GlobeCalc.Instance(_Ctx.Curve);
			for(int i=0; i<n; i++)
			{
				GlobePoint pos = calc.Travel(center, Angle.Deg(i * step), radius);
				pts[i] = _Ctx.ToDev(pos);
			}
			return pts;
		}
		public Point[] PseudoArc(GlobePoint p1, GlobePoint p2, int n)
		{
			IGlobeCalc calc = GlobeCalc.Instance(_Ctx.Curve);
			// Inclusive, so the result has n+2 points, both ends included.
			GlobePoint[] gpts = calc.IntermediatePositions(p1, p2, n, true);
			return ToPointArray(gpts);
		}
		public GlobePoint[] RefinePolygon(GlobePoint[] polygon)
		{
			// Cartesian contexts come back unchanged.
			if(_Ctx.Curve == Curve.Cartesian)
				return polygon;

			IGlobeCalc calc = GlobeCalc.Instance(_Ctx.Curve);
			ArrayList list = new ArrayList();
			GlobePoint p1;
			GlobePoint p2 = new GlobePoint(0.0, 0.0);
			int j = 0;
			for(int i=0; i<polygon.Length; i++)
			{
				p1 = polygon[i];
				// j is the next vertex, wrapping to 0 so the last edge closes on the first. Each
				// edge adds its start vertex plus one interior point per whole DistortionLimit of
				// length; for example, a 25 NM edge with a 10 NM limit gets 2. The final add
				// repeats polygon[0]. Empty input yields one (0,0) point.
				if(++j >= polygon.Length) j = 0;
				p2 = polygon[j];
				list.Add(p1);
				Distance dist = calc.Length(p1, p2);
				int n = (int)(dist.InNM / _Ctx.DistortionLimit.InNM);
				list.AddRange(calc.IntermediatePositions(p1, p2, n, false));
			}
			list.Add(p2);
			return (GlobePoint[])list.ToArray(typeof(GlobePoint));
		}
		public Point[] ToPointArray(GlobePoint[] gpts)
		{
			int count = gpts.Length;
			Point[] pts = new Point[count];
			for(int i=0; i<count; i++)
				pts[i] = _Ctx.ToDev(gpts[i]);
			return pts;
		}
		public GlobePoint[] ToGlobePointArray(Point[] pts)
		{
			int count = pts.Length;
			GlobePoint[] gpts = new GlobePoint[count];
			for(int i=0; i<count; i++)
				gpts[i] = _Ctx.ToGlobe(pts[i]);
			return gpts;
		}
	}
}
