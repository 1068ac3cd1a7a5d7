/*
 * Drives drawing through RecordingGlobeContext, whose Calls log and Polygon points the asserts
 * read, and also inspects pixels left in real bitmaps. It pins the call each shape makes, when a
 * sector is filled as a pie and when it is passed as a polygon, the device points PolygonFactory
 * returns, how RefinePolygon splits long edges, and when an arrow gets its head.
 */
using System;
using System.Drawing;
using Xunit;

namespace Torrimex.Navsuite.Geo.Tests
{
	public class DrawingTests
	{
		static GlobePoint Centre = GlobeCalcTests.D(1, 1);

		/// <summary>
		/// Counts pixels with nonzero alpha; a new Bitmap starts transparent, so the count is what
		/// drawing inked.
		/// </summary>
		static int Inked(Bitmap bmp)
		{
			int n = 0;
			for(int x = 0; x < bmp.Width; x++)
				for(int y = 0; y < bmp.Height; y++)
					if(bmp.GetPixel(x, y).A != 0)
						n++;
			return n;
		}

		[Fact]
		public void ShapesDrawThroughTheCallersContext()
		{
			RecordingGlobeContext g = new RecordingGlobeContext();
			new Circle(Centre, Distance.NM(5)).Draw(g);
			Centre.Draw(g);
			new GlobeLine(Centre, GlobeCalcTests.D(2, 2)).Draw(g);
			new Polygon(Centre, GlobeCalcTests.D(2, 2), GlobeCalcTests.D(2, 1)).Draw(g);
			KiteDart kite = new KiteDart(Centre, Angle.Zero, Distance.NM(5));
			kite.DrawBearing = true;
			kite.Draw(g);
			// The expected log follows the draw order; with DrawBearing set, the kite's four-point
			// outline is followed by a DrawLine.
			Assert.Equal(new string[] {"DrawCircle 5 NM", "DrawPoint", "DrawLine", "DrawPolygon 3",
				"DrawPolygon 4", "DrawLine"}, g.Calls.ToArray());
		}

		[Fact]
		public void ASmallSectorIsAPieAndALargeOneAPolygon()
		{
			RecordingGlobeContext g = new RecordingGlobeContext();
			using(Bitmap bmp = new Bitmap(200, 200))
			using(Graphics graphics = Graphics.FromImage(bmp))
			{
				// Centre maps to device point (60, -60), as the factory test below shows, so this
				// translation lands it at the bitmap's middle, (100, 100).
				graphics.TranslateTransform(100 - 60, 100 + 60);
				g.Graphics = graphics;
				Sector sector = new Sector(Centre, Distance.NM(30));
				sector.HalfWidth = Angle.Deg(30);
				sector.DrawBearing = true;
				sector.Draw(g);
				Assert.True(Inked(bmp) > 50);
				// Before any DistortionLimit is set, the sector is filled straight onto the
				// Graphics. Only its bearing line reaches the call log, while more than 50 pixels
				// are inked.
				Assert.Equal(new string[] {"DrawLine"}, g.Calls.ToArray());
			}
			g.Calls.Clear();
			// A 10 NM limit is below the 30 NM radius, so the next sector is sent as a refined
			// polygon.
			g.DistortionLimit = Distance.NM(10);
			Sector large = new Sector(Centre, Distance.NM(30));
			large.HalfWidth = Angle.Deg(30);
			large.Bearing = Angle.Deg(90);
			large.Draw(g);
			// 13 arc points, 3 slices back to the centre, the centre, 3 slices out
			Assert.Equal(new string[] {"DrawPolygon 20"}, g.Calls.ToArray());
			IGlobeCalc gc = GlobeCalc.Instance(Curve.GreatCircle);
			// Index 6 is the middle of the 13 arc points, so it lies on the 90 bearing at the full
			// radius. Index 16 is the centre after the three inward points, and index 17 is the
			// first outward point, a quarter of 30 NM out.
			Assert.True(gc.Equal(g.Polygon[6], gc.Travel(Centre, Angle.Deg(90), Distance.NM(30)), 1e-9));
			Assert.True(g.Polygon[16].ExactlyEquals(Centre));
			Assert.Equal(7.5, gc.Length(Centre, g.Polygon[17]).InNM, 6);

			g.Calls.Clear();
			DonutSlice slice = new DonutSlice(Centre, Distance.NM(10), Distance.NM(30), false);
			slice.HalfWidth = Angle.Deg(30);
			slice.DrawBearing = true;
			slice.Draw(g);
			// The outer arc's last point at index 12 and the inner ring's first at index 16 share
			// a course, 30 and 10 NM out, with three points between them.
			Assert.Equal(new string[] {"DrawPolygon 32", "DrawLine"}, g.Calls.ToArray());
			Assert.Equal(30.0, gc.Length(Centre, g.Polygon[12]).InNM, 6);
			Assert.Equal(10.0, gc.Length(Centre, g.Polygon[16]).InNM, 6);
			Assert.Equal(gc.Course(Centre, g.Polygon[12]).InDeg, gc.Course(Centre, g.Polygon[16]).InDeg, 6);
		}

		[Fact]
		public void TheFactoryReturnsDevicePoints()
		{
			PolygonFactory f = new PolygonFactory(new RecordingGlobeContext());
			// ArrowHead gives the tip, a barb, a notch and the other barb. With bearing zero and
			// size 10, the tip is at the point and the barbs sit 5 either side and 10 lower on
			// screen.
			Assert.Equal(new Point[] {new Point(100, 100), new Point(105, 110), new Point(100, 105), new Point(95, 110)},
				f.ArrowHead(new Point(100, 100), 10, Angle.Zero));
			// The GlobePoint overload maps Centre to (60, -60), and bearing 90 turns the head so
			// the barbs trail 10 units toward smaller x.
			Assert.Equal(new Point[] {new Point(60, -60), new Point(50, -55), new Point(55, -60), new Point(50, -65)},
				f.ArrowHead(Centre, 10, Angle.Deg(90)));
			// A triangle of size 30 about (60, -60) has base corners 15 either side and 9 below,
			// and its apex 17 above.
			Assert.Equal(new Point[] {new Point(45, -51), new Point(75, -51), new Point(60, -77)},
				f.Triangle(Centre, 30));
			// Offsets 0, 0 centre the 10 by 6 rectangle on the point. Offsets -1 and 1 shift it
			// half a size left and down, leaving the point at its top-right corner.
			Assert.Equal(new Point[] {new Point(55, -63), new Point(65, -63), new Point(65, -57), new Point(55, -57)},
				f.Rectangle(Centre, 0, 0, new Size(10, 6)));
			Assert.Equal(new Point[] {new Point(50, -60), new Point(60, -60), new Point(60, -54), new Point(50, -54)},
				f.Rectangle(Centre, -1, 1, new Size(10, 6)));
			Assert.Equal(new Point[] {new Point(60, -63), new Point(65, -60), new Point(60, -57), new Point(55, -60)},
				f.Diamond(Centre, new Size(10, 6)));
			// A radius of 60.0405 NM is one degree of the equator, so the points fall 60 units out
			// on each axis: 60 device units per degree, with north toward negative y.
			Assert.Equal(new Point[] {new Point(0, -60), new Point(60, 0), new Point(0, 60), new Point(-60, 0)},
				f.PseudoCircle(GlobePoint.Zero, Distance.NM(60.0405), 4));
			// An argument of 1 adds a single midpoint between the ends.
			Assert.Equal(new Point[] {new Point(0, 0), new Point(60, 0), new Point(120, 0)},
				f.PseudoArc(GlobePoint.Zero, GlobeCalcTests.D(0, 2), 1));
			Point[] square = {new Point(0, 0), new Point(0, -60), new Point(60, -60)};
			// Converting device points to globe points and back returns the same whole-unit
			// points.
			Assert.Equal(square, f.ToPointArray(f.ToGlobePointArray(square)));
		}

		[Fact]
		public void RefiningAddsPointsAlongLongEdgesAndCloses()
		{
			RecordingGlobeContext g = new RecordingGlobeContext();
			// With a 25 NM limit, the 60 NM edge is split into three 20 NM pieces, 20 device units
			// each.
			g.DistortionLimit = Distance.NM(25);
			PolygonFactory f = new PolygonFactory(g);
			GlobePoint[] triangle = {GlobePoint.Zero, GlobeCalcTests.D(0, 1), GlobeCalcTests.D(0.1, 0)};
			GlobePoint[] refined = f.RefinePolygon(triangle);
			// 60 NM edge gets 2 points, the 60.2 NM edge 2, the 6 NM edge none, and vertex 0 closes
			Assert.Equal(new Point[] {new Point(0, 0), new Point(20, 0), new Point(40, 0), new Point(60, 0),
				new Point(40, -2), new Point(20, -4), new Point(0, -6), new Point(0, 0)}, f.ToPointArray(refined));
			g.Curve = Curve.Cartesian;
			// With the Cartesian curve, RefinePolygon returns the same array instance, which
			// Assert.Same checks by reference.
			Assert.Same(triangle, f.RefinePolygon(triangle));
		}

		[Fact]
		public void ArrowsDrawOnARealGraphicsUnlessTheLineIsTooShort()
		{
			ArrowParam arrow = new ArrowParam(0.2f, 1.0f, 0.0f);
			using(Bitmap bmp = new Bitmap(100, 100))
			using(Graphics graphics = Graphics.FromImage(bmp))
			{
				// A 3 by 4 line is 5 pixels long, too short for a head. Draw returns false but
				// still draws the line to its end at (13, 14).
				Assert.False(arrow.Draw(graphics, Pens.Black, new Point(10, 10), new Point(13, 14)));
				Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(13, 14).ToArgb());
				Assert.Equal(0, bmp.GetPixel(20, 20).A);
				// An 80-pixel line is long enough, so the head is drawn and Draw returns true.
				Assert.True(arrow.Draw(graphics, Pens.Black, new Point(10, 50), new Point(90, 50)));
				// the barbs run back from the head at p2 toward p1, either side of the line
				Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(84, 44).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(84, 56).ToArgb());
			}
		}
	}
}
