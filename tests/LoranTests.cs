/*
 * Checks TDPair on chain 9960. Time differences computed for a position must solve back to it
 * within 0.05 minutes, and the values at the stations must equal the chain delays. The quick mode
 * must match a great-circle hand calculation, unknown chains and secondaries are refused, and
 * parsing keeps tenths.
 */
using System;
using Xunit;

namespace Torrimex.Navsuite.Geo.Tests
{
	public class LoranTests
	{
		/// <summary>
		/// These match the master and first secondary rows of PhantomLoranCalc's station tables,
		/// written in degrees, minutes and seconds.
		/// </summary>
		static GlobePoint Seneca = GlobeCalcTests.D(42 + 42 / 60.0 + 50.716 / 3600, -(76 + 49 / 60.0 + 33.308 / 3600));
		static GlobePoint Caribou = GlobeCalcTests.D(46 + 48 / 60.0 + 27.305 / 3600, -(67 + 55 / 60.0 + 37.159 / 3600));

		[Fact]
		public void APositionsTimeDifferencesLeadBackToThePosition()
		{
			GlobePoint pos = GlobeCalcTests.D(41.5, -70.5);
			TDPair tds = new TDPair(9960, pos, "WX");
			Assert.False(tds.IsNull);
			// 9960 * 10 gives 99600 microseconds.
			Assert.Equal(99600, tds.GRI);
			Assert.Equal("TDs(14078.9,25338.9)", tds.ToString());
			GlobePoint back = tds.ToPosition(9960, GlobeCalcTests.D(41, -71));
			Assert.True(GlobeCalc.Instance(Curve.GreatCircle).Equal(pos, back, 0.05 / 60));
			// the pair may be named in either order
			TDPair xw = new TDPair(9960, pos, "XW");
			// Naming the secondaries XW swaps which TD is a and which is b, yet solving reaches
			// the same position to precision 3.
			Assert.True(xw.ToPosition(9960, GlobeCalcTests.D(41, -71)).Equals(back, 3));
		}

		[Fact]
		public void AtTheStationsTheTimeDifferencesAreTheChainsDelays()
		{
			// At the W secondary its own signal takes no time while the master's crosses the whole
			// baseline, so 13797.20 - 2797.20 gives about 11000.
			Assert.Equal(11000.0, new TDPair(9960, Caribou, "WX").TDa, 1);
			// at the master: emission delay plus the baseline, 13797.20 + 2797.20
			Assert.Equal(16594.4, new TDPair(9960, Seneca, "WX").TDa, 1);
		}

		[Fact]
		public void QuickTimeDifferencesUseTheGreatCircleWithoutPhaseFactor()
		{
			GlobePoint pos = GlobeCalcTests.D(41.5, -70.5);
			IGlobeCalc gc = GlobeCalc.Instance(Curve.GreatCircle);
			double td = 13797.20 + (gc.Length(Caribou, pos).InMeters - gc.Length(Seneca, pos).InMeters) / 299.69162;
			TDPair quick = new TDPair(9960, pos, "WX", true);
			// The hand value rounded to one decimal matches quick.TDa to 6 places, so the stored
			// TDs are held in tenths.
			Assert.Equal(Math.Round(td, 1), quick.TDa, 6);
			Assert.NotEqual(new TDPair(9960, pos, "WX").TDa, quick.TDa);
		}

		[Fact]
		public void AnUnknownChainOrSecondaryIsRefused()
		{
			Assert.Throws<ArgumentException>(delegate { new TDPair(7980, GlobePoint.Zero, "WX"); });
			Assert.Throws<ArgumentException>(delegate { new TDPair(9960, GlobePoint.Zero, "WV"); });
			// ToPosition checks the chain as well, so 8970 is refused.
			Assert.Throws<ArgumentException>(delegate { new TDPair(13797.2, 26969.9).ToPosition(8970, Caribou); });
		}

		[Fact]
		public void ParsingKeepsTenthsAndRejectsText()
		{
			TDPair? parsed = TDPair.Parse("14078.94", "25338.86");
			Assert.True(parsed.HasValue);
			// Va and Vb hold whole tenths: 14078.94 rounds to 140789 and 25338.86 to 253389.
			Assert.Equal(140789, parsed.Value.Va);
			Assert.Equal(253389, parsed.Value.Vb);
			Assert.Equal(new TDPair(14078.9, 25338.9), parsed.Value);
			// Text that is not a number yields null rather than an exception; a zero TD marks the
			// pair as null.
			Assert.Null(TDPair.Parse("14078.9", "x"));
			Assert.True(new TDPair(0.0, 25338.9).IsNull);
		}
	}
}
