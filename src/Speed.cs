/*
 * A speed in knots that, together with a Duration, yields the distance covered.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
	[Serializable]
	public struct Speed
	{
		double _Knots;
		Speed(double knots)
		{
			_Knots = knots;
		}
		public static Speed Knots(double knots)
		{
			return new Speed(knots);
		}
		public double InKnots
		{
			get { return _Knots; }
		}
		public Distance Travel(Duration dur)
		{
			// Knots are nautical miles per hour, so the minutes are divided by 60: 12 knots for 30
			// minutes gives 12 * 30 / 60 = 6 NM.
			return Distance.NM(_Knots * dur.InMinutes / 60.0);
		}
	}
}
