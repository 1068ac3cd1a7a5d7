using System;
using System.Collections.Generic;
using System.Drawing;

namespace Torrimex.Navsuite.Geo.Tests
{
	/// <summary>
	/// The caller's part: a map that records what the library draws through it. One pixel is one
	/// arc minute, north up, with latitude 0 longitude 0 at pixel (0,0).
	/// </summary>
	public class RecordingGlobeContext : IGlobeContext
	{
		/// <summary>
		/// Entries are appended in call order and never cleared, so a test that reuses one instance
		/// sees the calls of earlier draws as well.
		/// </summary>
		List<string> _Calls = new List<string>();
		/// <summary>
		/// Stays null until the first DrawPolygon call, and each later call replaces it.
		/// </summary>
		GlobePoint[] _Polygon;
		/// <summary>
		/// These defaults are only what the library reads until a test sets other values through
		/// the properties.
		/// </summary>
		Distance _DistortionLimit = Distance.NM(100);
		Curve _Curve = Curve.GreatCircle;
		Pen _Pen = Pens.Black;
		Graphics _Graphics;

		public List<string> Calls
		{
			get { return _Calls; }
		}
		public GlobePoint[] Polygon
		{
			get { return _Polygon; }
		}
		public Distance DistortionLimit
		{
			get { return _DistortionLimit; }
			set { _DistortionLimit = value; }
		}
		public Curve Curve
		{
			get { return _Curve; }
			set { _Curve = value; }
		}
		public Pen Pen
		{
			get { return _Pen; }
			set { _Pen = value; }
		}
		public Graphics Graphics
		{
			get { return _Graphics; }
			set { _Graphics = value; }
		}
		/// <summary>
		/// These three return null and discard any value that is set.
		/// </summary>
		public Font Font { get { return null; } set {} }
		public Brush Brush { get { return null; } set {} }
		public ArrowParam Arrow { get { return null; } set {} }

		public void DrawPoint(GlobePoint p1) { _Calls.Add("DrawPoint"); }
		/// <summary>
		/// The segment count n is ignored, and only the name is recorded.
		/// </summary>
		public void DrawLine(GlobePoint p1, GlobePoint p2, int n) { _Calls.Add("DrawLine"); }
		/// <summary>
		/// The radius text is included so a test can check which radius the library asked for.
		/// </summary>
		public void DrawCircle(GlobePoint center, Distance radius) { _Calls.Add("DrawCircle " + radius); }
		public void DrawPolygon(GlobePoint[] polygon)
		{
			_Calls.Add("DrawPolygon " + polygon.Length);
			// Stores the caller's array reference, so changes made to that array later also show
			// here. A null array throws at polygon.Length before anything is recorded.
			_Polygon = polygon;
		}
		public Point ToDev(GlobePoint pos)
		{
			// Example: latitude 1.5 and longitude -2 give the point (-120, -90). Values are
			// rounded to whole arc minutes.
			return new Point((int)Math.Round(pos.LonDeg * 60), (int)Math.Round(-pos.LatDeg * 60));
		}
		public GlobePoint ToGlobe(Point p)
		{
			// This is the inverse of ToDev. Example: the point (30, -60) gives latitude 1 and
			// longitude 0.5.
			return new GlobePoint(Angle.Deg(-p.Y / 60.0), Angle.Deg(p.X / 60.0));
		}
		public int LatPixels(GlobePoint pos, Distance dist)
		{
			// One nautical mile is one arc minute of latitude, so here it is one pixel; pos is not
			// used.
			return (int)Math.Round(dist.InNM);
		}
		public int LonPixels(GlobePoint pos, Distance dist)
		{
			// Longitude pixels widen as the cosine of latitude shrinks. Where the cosine is 0.5,
			// 10 NM gives 20 pixels, and near the poles the result grows without bound.
			return (int)Math.Round(dist.InNM / Math.Cos(pos.Lat));
		}

		public IGraphicsSettings Save() { throw new NotImplementedException(); }
		public void Restore(IGraphicsSettings settings) { throw new NotImplementedException(); }
		public Brush GetSharedBrush(int i) { throw new NotImplementedException(); }
		public Pen GetSharedPen(int i) { throw new NotImplementedException(); }
		public void Draw(IGeometry g) { throw new NotImplementedException(); }
		public void DrawLine(GlobePoint p1, Angle angle, Distance dist) { throw new NotImplementedException(); }
		public void DrawCross(GlobePoint center, int length, bool x) { throw new NotImplementedException(); }
		public void DrawCross(Point center, int length, bool x) { throw new NotImplementedException(); }
		public void DrawCircle(GlobePoint center, GlobePoint pointOnCircle) { throw new NotImplementedException(); }
		public void DrawCircle(GlobePoint center, int radiusPixels) { throw new NotImplementedException(); }
		public void DrawCircle(Point center, int radiusPixels) { throw new NotImplementedException(); }
		public void DrawPolygon(Point[] polygon) { throw new NotImplementedException(); }
		public void DrawSymbol(Point[] polygon) { throw new NotImplementedException(); }
		public void DrawImage(GlobePoint center, Image img) { throw new NotImplementedException(); }
		public void DrawImage(GlobePoint center, Angle azimuth, float scale, Image img) { throw new NotImplementedException(); }
		public void DrawText(GlobePoint pos, string text, int hAlign, int vAlign) { throw new NotImplementedException(); }
		public GlobePoint Cursor() { throw new NotImplementedException(); }
		public bool InCircle(GlobePoint pos, int radius, Point p) { throw new NotImplementedException(); }
	}
}
