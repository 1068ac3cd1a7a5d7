/*
 * Checks the great-circle calculator against hand-worked cases. These cover travel along a leg's
 * course and length, courses leaving the poles, travel across the 180th meridian, evenly spaced
 * intermediate positions, and cross-track and along-track signs. They also cover offset lines,
 * course intersections, closest approach, velocity made good and the ways positions compare. D
 * builds positions from degrees, and the other test classes share it.
 */
using System;
using Xunit;

namespace Torrimex.Navsuite.Geo.Tests
{
	public class GlobeCalcTests
	{
		static IGlobeCalc gc = GlobeCalc.Instance(Curve.GreatCircle);

		internal static GlobePoint D(double lat, double lon)
		{
			return new GlobePoint(Angle.Deg(lat), Angle.Deg(lon));
		}

		[Fact]
		public void TravellingALegsCourseAndLengthReachesItsEnd()
		{
			GlobePoint start = GlobePoint.WaitemataHarbour;
			GlobePoint end = D(-33.86, 151.21);
			Angle course = gc.Course(start, end);
			Distance length = gc.Length(start, end);
			Assert.True(gc.Equal(gc.Travel(start, course, length), end, 1e-9));
			Vector vec = new Vector(course, Speed.Knots(length.InNM / 10));
			// A speed of one tenth of the length, held for 600 minutes or ten hours, covers the
			// whole leg.
			Assert.True(gc.Equal(gc.Travel(start, vec, Duration.Minutes(600)), end, 1e-9));
			// one degree of the equator, due east
			Assert.Equal(60.0405, gc.Length(D(0, 0), D(0, 1)).InNM, 4);
			Assert.Equal(90.0, gc.Course(D(0, 0), D(0, 1)).InDeg, 9);
		}

		[Fact]
		public void CourseFromAPoleAndTravelOverTheDateLine()
		{
			// Every meridian leaves the north pole southward and the south pole northward, so the
			// course from each pole is 180 or 0 whatever the destination.
			Assert.Equal(180.0, gc.Course(GlobePoint.NorthPole, D(10, 30)).InDeg, 9);
			Assert.Equal(0.0, gc.Course(GlobePoint.SouthPole, D(10, 30)).InDeg, 9);
			// One degree east from 179.5 crosses the 180th meridian and must fold to -179.5; the
			// westward case folds the other way.
			GlobePoint east = gc.Travel(D(0, 179.5), Angle.Deg(90), gc.Length(D(0, 0), D(0, 1)));
			Assert.True(gc.Equal(east, D(0, -179.5), 1e-9));
			GlobePoint west = gc.Travel(D(0, -179.5), Angle.Deg(270), gc.Length(D(0, 0), D(0, 1)));
			Assert.True(gc.Equal(west, D(0, 179.5), 1e-9));
		}

		[Fact]
		public void IntermediatePositionsLieEvenlyBetweenTheEnds()
		{
			GlobePoint p1 = D(0, 0);
			GlobePoint p2 = D(0, 4);
			// Three points split the leg into four equal steps of one degree. With false only the
			// inner three come back; with true both ends are added, making five.
			GlobePoint[] between = gc.IntermediatePositions(p1, p2, 3, false);
			Assert.Equal(3, between.Length);
			for(int i = 0; i < 3; i++)
				Assert.True(gc.Equal(between[i], D(0, i + 1), 1e-9));
			GlobePoint[] all = gc.IntermediatePositions(p1, p2, 3, true);
			Assert.Equal(5, all.Length);
			Assert.True(all[0].ExactlyEquals(p1));
			Assert.True(all[4].ExactlyEquals(p2));
			Assert.True(all[2].ExactlyEquals(between[1]));
		}

		[Fact]
		public void TrackErrorIsPositiveToStarboardAndBehindTheStartIsNegative()
		{
			GlobePoint p1 = D(0, 0);
			GlobePoint p2 = D(1, 0);
			Distance xtd, atd;
			// The track runs due north along the prime meridian. A point 0.1 degree east of its
			// middle lies about 6 NM to starboard and 30 NM along the track.
			gc.TrackDistance(p1, p2, D(0.5, 0.1), out xtd, out atd);
			Assert.Equal(6.0, xtd.InNM, 1);
			Assert.Equal(30.0, atd.InNM, 1);
			// West of the track the cross-track distance is negative, and a point half a degree
			// behind the start has an along-track distance of -30 NM.
			Assert.True(gc.CrossTrackDistance(p1, p2, D(0.5, -0.1)).InNM < 0);
			Assert.Equal(-30.0, gc.AlongTrackDistance(p1, p2, D(-0.5, 0)).InNM, 1);
			// beyond 25 NM the spherical formula is used
			gc.TrackDistance(p1, p2, D(-2, 1), out xtd, out atd);
			// Two degrees south and one east gives about 60 NM to starboard and about 120 NM
			// behind the start.
			Assert.True(xtd.InNM > 59 && atd.InNM < -119);

			// The start and end are shifted 6 NM to starboard, then the same pair to port; 6 NM is
			// about 0.1 degree of longitude at the equator.
			GlobePoint[] offset = gc.CalculateOffsetPositions(p1, p2, Distance.NM(6));
			Assert.True(gc.Equal(offset[0], D(0, 0.1), 1e-3));
			Assert.True(gc.Equal(offset[1], D(1, 0.1), 1e-3));
			Assert.True(gc.Equal(offset[2], D(0, -0.1), 1e-3));
			Assert.True(gc.Equal(offset[3], D(1, -0.1), 1e-3));
		}

		[Fact]
		public void TwoCoursesCrossAtAPointAndItsAntipode()
		{
			GlobePoint i1, i2;
			// An eastbound course on the equator and a northbound one on the prime meridian meet
			// at 0,0 and at its antipode, which may be reported as longitude 180 or -180.
			Assert.True(gc.Intersection(D(0, -1), Angle.Deg(90), D(-1, 0), Angle.Deg(0), out i1, out i2));
			Assert.True(gc.Equal(i1, D(0, 0), 1e-9));
			Assert.True(gc.Equal(i2, D(0, 180), 1e-9) || gc.Equal(i2, D(0, -180), 1e-9));
		}

		[Fact]
		public void ClosestApproachOfTwoVesselsOnOppositeCourses()
		{
			GlobePoint ours, theirs;
			Duration t;
			Distance d;
			// Both vessels make 10 knots head-on, starting about 20 NM apart in longitude and 1 NM
			// apart in latitude. Closing at 20 knots, they pass abeam after an hour, halfway
			// along, about 1 NM apart.
			gc.ClosestApproach(D(0, 0), new Vector(Angle.Deg(90), Speed.Knots(10)),
				D(1 / 60.0, 20 / 60.0), new Vector(Angle.Deg(270), Speed.Knots(10)),
				out ours, out theirs, out t, out d);
			Assert.Equal(60.0, t.InMinutes, 0);
			Assert.Equal(1.0, d.InNM, 2);
			Assert.True(gc.Equal(ours, D(0, 10 / 60.0), 1e-3));
			Assert.True(gc.Equal(theirs, D(1 / 60.0, 10 / 60.0), 1e-3));
		}

		[Fact]
		public void VesselsWithoutRelativeMotionAreAtClosestApproachNow()
		{
			GlobePoint ours, theirs;
			Duration t;
			Distance d;
			Vector still = new Vector(Angle.Zero, Speed.Knots(0));
			// With both vessels still there is no relative motion, so the result is time zero and
			// the present separation of one equatorial degree.
			gc.ClosestApproach(D(0, 0), still, D(0, 1), still, out ours, out theirs, out t, out d);
			Assert.Equal(0.0, t.InMinutes);
			Assert.Equal(60.0405, d.InNM, 4);
		}

		[Fact]
		public void VelocityMadeGoodIsTheSpeedAlongTheAzimuth()
		{
			// 10 knots on course 60 gives 10 * cos 60 = 5 knots toward azimuth 0.
			Speed vmg = gc.VelocityMadeGood(new Vector(Angle.Deg(60), Speed.Knots(10)), Angle.Zero);
			Assert.Equal(5.0, vmg.InKnots, 9);
		}

		[Fact]
		public void PositionsCompareWithinDegreesOrArcMinuteSteps()
		{
			// At latitude 60 a degree of longitude spans half the distance of one of latitude. So
			// 0.0019 of longitude passes where 0.0011 of latitude fails.
			Assert.True(gc.Equal(D(60, 10), D(60.0009, 10.0019), 0.001));
			Assert.False(gc.Equal(D(60, 10), D(60.0011, 10), 0.001));
			// IsPole accepts 89.99999 but not 89.999, so its tolerance lies between those two gaps
			// from 90.
			Assert.True(gc.IsPole(D(89.99999, 0)));
			Assert.False(gc.IsPole(D(89.999, 0)));
			GlobePoint p = D(10, 10);
			GlobePoint q = D(10 + 0.005 / 60, 10);
			// q lies 0.005 minutes of arc north of p, which is equal at precision 2 but not at 3;
			// ExactlyEquals accepts only identical values.
			Assert.True(p.Equals(q, 2));
			Assert.False(p.Equals(q, 3));
			Assert.False(p.ExactlyEquals(q));
			Assert.True(p.ExactlyEquals(D(10, 10)));
			// longitude folds into -180..180
			Assert.True(D(0, 190).ExactlyEquals(D(0, -170)));
		}

		[Fact]
		public void AnOffsetTakenBetweenTwoPointsLeadsFromTheFirstToTheSecond()
		{
			GlobePoint p1 = GlobePoint.TorrimexNZ;
			GlobePoint p2 = D(-36.5, 175.1);
			// GlobeOffset takes the displacement from p1 to p2, and Calc applied to p1 must reach
			// p2 again.
			GlobeOffset offset = new GlobeOffset(p1, p2, Curve.GreatCircle);
			Assert.True(gc.Equal(offset.Calc(p1, Curve.GreatCircle), p2, 1e-9));
		}
	}
}
