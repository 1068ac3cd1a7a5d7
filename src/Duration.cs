/*
 * Holds a length of time in minutes; Speed.Travel reads it to turn a speed into the distance
 * covered.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
	[Serializable]
	public struct Duration
	{
		double _Minutes;
		Duration(double minutes)
		{
			_Minutes = minutes;
		}
		public static Duration Minutes(double minutes)
		{
			return new Duration(minutes);
		}
		public double InMinutes
		{
			get { return _Minutes; }
		}
	}
}
