/*
 * Checks how positions print and snap to the grid. Positions print as degrees and minutes with
 * hemisphere letters and are truncated to thousandths of a minute. Grid steps carry across
 * minutes, degrees and the 180th meridian, and the global shift offsets are applied and removed.
 */
using System;
using Xunit;

namespace Torrimex.Navsuite.Geo.Tests
{
	public class PositionTextTests
	{
		[Fact]
		public void PositionsPrintDegreesAndMinutesWithHemispheres()
		{
			Assert.Equal("36°48.372'S 174°44.574'E", GlobePoint.TorrimexNZ.ToString());
			Assert.Equal("05°30.000'N 007°15.000'W", GlobeCalcTests.D(5.5, -7.25).ToString());
		}

		[Fact]
		public void SnappingTruncatesToTheThousandthMinute()
		{
			GlobePoint p = GlobeCalcTests.D(10.1234567, -20.9876543);
			p.SnapToGrid();
			// 0.1234567 degrees is 7.407402 minutes and 0.9876543 is 59.259258, so snapping leaves
			// 7.407 and 59.259.
			Assert.Equal(10 + 7.407 / 60, p.LatDeg, 12);
			Assert.Equal(-(20 + 59.259 / 60), p.LonDeg, 12);
			GridPoint grid = new GridPoint(GlobeCalcTests.D(10.1234567, -20.9876543));
			Assert.Equal("+10°07.407", grid.LatGrid.ToString());
			Assert.Equal("-20°59.259", grid.LonGrid.ToString());
			grid.LatGridInc();
			Assert.Equal("+10°07.408", grid.LatGrid.ToString());
			Assert.True(((GlobePoint)grid).Equals(GlobeCalcTests.D(10 + 7.408 / 60, -(20 + 59.259 / 60)), 5));
		}

		[Fact]
		public void GridStepsCarryIntoDegreesAndWrapAt180()
		{
			GridCoord c = new GridCoord(5, 59.999m);
			// Adding one 0.001-minute step to 59.999 reaches 60, which carries into the degree.
			c.Inc();
			Assert.Equal("+6°00.000", c.ToString());
			c = new GridCoord(-1, -0.001m);
			c.Inc();
			c.Inc();
			// -1°00.001 stepped twice passes through -1°00.000 to -0°59.999, so the sign is kept
			// even at zero whole degrees.
			Assert.Equal("-0°59.999", c.ToString());
			c = new GridCoord(180, 0);
			c.Inc();
			// Stepping past 180°00.000 wraps to -179°59.999; zero prints with a space in place of
			// a sign.
			Assert.Equal("-179°59.999", c.ToString());
			Assert.Equal(" 0°00.000", new GridCoord(0, 0).ToString());
			// Degrees and minutes of opposite signs are refused.
			Assert.Throws<ArgumentException>(delegate { new GridCoord(-1, 0.5m); });
		}

		[Fact]
		public void ShiftedAndUnshiftedApplyTheOffsets()
		{
			GlobePoint p = GlobeCalcTests.D(10, 20);
			GlobePoint.ShiftLat = 0.001;
			GlobePoint.ShiftLon = -0.002;
			// ShiftLat and ShiftLon are static and shared by every GlobePoint, so the finally
			// block resets them to keep other tests unaffected.
			try
			{
				GlobePoint shifted = p.Shifted();
				Assert.Equal(p.Lat + 0.001, shifted.Lat, 15);
				Assert.Equal(p.Lon - 0.002, shifted.Lon, 15);
				// Unshifted removes the same offsets, giving p back at precision 5.
				Assert.True(shifted.Unshifted().Equals(p, 5));
			}
			finally
			{
				GlobePoint.ShiftLat = 0;
				GlobePoint.ShiftLon = 0;
			}
		}
	}
}
