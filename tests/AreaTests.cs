/*
 * Checks the area shapes with points placed by great-circle travel from one fixed centre. The
 * outside flag inverts Contains for each shape, and an outside kite keeps that flag through a
 * descriptor round trip. Sectors and slices test their arc and rings, polygons move and turn as
 * one rigid body, and lines measure and contain points within their margin. At builds every test
 * point, so each course and distance in the asserts is measured from Centre.
 */
using System;
using Xunit;

namespace Torrimex.Navsuite.Geo.Tests
{
	public class AreaTests
	{
		static IGlobeCalc gc = GlobeCalc.Instance(Curve.GreatCircle);
		static GlobePoint Centre = GlobeCalcTests.D(-36.8, 174.8);

		static GlobePoint At(double course, double nm)
		{
			return gc.Travel(Centre, Angle.Deg(course), Distance.NM(nm));
		}

		/// <summary>
		/// Builds the five area kinds in the same order for both flags, so index i pairs across the
		/// two arrays. The polygon is a triangle with its apex at Centre and corners 10 NM out at
		/// 315 and 45 degrees; its far edge lies about 7.07 NM north, so 5 NM north is inside and
		/// 11 NM north is beyond.
		/// </summary>
		static GlobeArea[] Areas(bool outside)
		{
			Sector sector = new Sector(Centre, Distance.NM(10), outside);
			sector.HalfWidth = Angle.Deg(30);
			DonutSlice slice = new DonutSlice(Centre, Distance.NM(2), Distance.NM(10), outside);
			slice.HalfWidth = Angle.Deg(30);
			Polygon polygon = new Polygon(new GlobePoint[] {At(0, 0), At(315, 10), At(45, 10)}, outside);
			return new GlobeArea[] {new Circle(Centre, Distance.NM(10), outside), sector, slice,
				new KiteDart(Centre, Angle.Zero, Distance.NM(10), outside), polygon};
		}

		[Fact]
		public void OutsideInvertsContainsForEveryArea()
		{
			GlobePoint inside = At(0, 5);
			GlobePoint beyond = At(0, 11);
			GlobeArea[] areas = Areas(false);
			GlobeArea[] outer = Areas(true);
			for(int i = 0; i < areas.Length; i++)
			{
				Assert.True(areas[i].Contains(inside), areas[i].GetType().Name);
				Assert.False(areas[i].Contains(beyond), areas[i].GetType().Name);
				Assert.False(outer[i].Contains(inside), outer[i].GetType().Name);
				Assert.True(outer[i].Contains(beyond), outer[i].GetType().Name);
			}
		}

		[Fact]
		public void AnOutsideKiteLoadedFromItsDescriptorStaysOutside()
		{
			// Descriptor writes the kite, including its outside flag, and Create rebuilds it; the
			// asserts require the rebuilt kite to still exclude the inner point.
			IGeometry kite = new GeometryDescriptor(new KiteDart(Centre, Angle.Zero, Distance.NM(10), true).Descriptor).Create();
			Assert.False(kite.Contains(At(0, 5)));
			Assert.True(kite.Contains(At(0, 11)));
		}

		[Fact]
		public void SectorsAndSlicesTestTheirArcAndRings()
		{
			Sector sector = new Sector(Centre, Distance.NM(10));
			Assert.True(sector.Contains(At(200, 5)));
			sector.HalfWidth = Angle.Deg(20);
			// A bearing of 350 with a half-width of 20 covers 330 through 10 degrees across north,
			// so 5 lies inside while 15 and 325 lie outside.
			sector.Bearing = Angle.Deg(350);
			Assert.True(sector.Contains(At(5, 5)));
			Assert.False(sector.Contains(At(15, 5)));
			Assert.False(sector.Contains(At(325, 5)));
			DonutSlice slice = new DonutSlice(Centre, Distance.NM(2), Distance.NM(10), false);
			Assert.True(slice.Contains(At(200, 5)));
			// One NM out falls inside the 2 NM inner ring, so the slice excludes it.
			Assert.False(slice.Contains(At(200, 1)));
		}

		[Fact]
		public void PolygonsMoveAndTurnRigidlyAndKitesAreRebuilt()
		{
			Polygon polygon = new Polygon(At(0, 0), At(0, 10), At(90, 10));
			GlobePoint to = GlobeCalcTests.D(-36, 175);
			// Moving the polygon puts its first vertex on the new position and keeps each other
			// vertex at the same length and course from it.
			polygon.Position = to;
			GlobePoint[] moved = polygon.GlobePoints;
			Assert.True(moved[0].ExactlyEquals(to));
			Assert.Equal(10.0, gc.Length(to, moved[1]).InNM, 9);
			Assert.Equal(0.0, gc.Course(to, moved[1]).InDeg, 9);
			// A bearing of 90 turns the shape about its first vertex: the vertex that was due
			// north now lies due east, and the one that was due east now lies due south.
			polygon.Bearing = Angle.Deg(90);
			GlobePoint[] turned = polygon.GlobePoints;
			Assert.Equal(90.0, gc.Course(to, turned[1]).InDeg, 9);
			Assert.Equal(180.0, gc.Course(to, turned[2]).InDeg, 9);
			Assert.Equal(10.0, gc.Length(to, turned[2]).InNM, 9);
			// Setting the same bearing again changes nothing, so Bearing is an absolute heading
			// and not a further turn.
			polygon.Bearing = Angle.Deg(90);
			Assert.Equal(90.0, gc.Course(to, polygon.GlobePoints[1]).InDeg, 9);

			KiteDart kite = new KiteDart(Centre, Angle.Zero, Distance.NM(10));
			kite.Bearing = Angle.Deg(180);
			Assert.True(kite.Contains(At(180, 5)));
			Assert.False(kite.Contains(At(0, 5)));
			// Once the kite moves, the point 5 NM south of the old centre lies outside it.
			kite.Position = to;
			Assert.False(kite.Contains(At(180, 5)));
			// With Dist cut to 2 NM, a point 5 NM along the kite's 180 bearing from its new
			// position is outside.
			kite.Dist = Distance.NM(2);
			Assert.False(kite.Contains(gc.Travel(to, Angle.Deg(180), Distance.NM(5))));
		}

		[Fact]
		public void LinesMeasureAndContainWithinTheirMargin()
		{
			// The line runs 10 NM due east from Centre with a 1 NM margin, and the asserts probe
			// at 0.9 and 1.1 NM off each side and beyond each end.
			GlobeLine line = new GlobeLine(Centre, At(90, 10));
			line.Margin = Distance.NM(1);
			Assert.Equal(10.0, line.Length().InNM, 9);
			Assert.Equal(90.0, line.BearingTo().InDeg, 6);
			// The reverse bearing reads -90 rather than 270. Precision 0 is used because, off the
			// equator, a great circle's bearing at its far end differs from the exact reciprocal
			// by a fraction of a degree.
			Assert.Equal(-90.0, line.BearingFrom().InDeg, 0);
			Assert.True(line.Contains(gc.Travel(At(90, 5), Angle.Deg(0), Distance.NM(0.9))));
			Assert.False(line.Contains(gc.Travel(At(90, 5), Angle.Deg(180), Distance.NM(1.1))));
			Assert.True(line.Contains(At(270, 0.9)));
			Assert.False(line.Contains(At(270, 1.1)));
			Assert.True(line.Contains(At(90, 10.9)));
			Assert.False(line.Contains(At(90, 11.1)));

			GlobePoint to = GlobeCalcTests.D(-36, 175);
			// MoveP1 carries the whole line, so the length stays 10 NM; Bearing then turns it
			// about its first point, again keeping the length.
			line.MoveP1(to);
			Assert.True(line.Position.ExactlyEquals(to));
			Assert.Equal(10.0, line.Length().InNM, 9);
			line.Bearing = Angle.Deg(45);
			Assert.Equal(45.0, line.BearingTo().InDeg, 6);
			Assert.Equal(10.0, line.Length().InNM, 9);
		}

		[Fact]
		public void APolygonNeedsThreePoints()
		{
			// Two points are too few for a polygon, and the constructor refuses them with
			// ArgumentException.
			Assert.Throws<ArgumentException>(delegate { new Polygon(Centre, At(0, 1)); });
		}
	}
}
