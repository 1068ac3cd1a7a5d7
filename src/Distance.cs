using System;

namespace Torrimex.Navsuite.Geo
{
	[Serializable]
	public struct Distance
	{
		/// <summary>
		/// Earth radius in nautical miles, as GreatCircleCalc uses it.
		/// </summary>
		internal const double EarthRadius = 3440.0647948164146;
		public static readonly Distance Zero = new Distance(0.0);
		double _NM;
		Distance(double nm)
		{
			_NM = nm;
		}
		public static Distance NM(double nm)
		{
			return new Distance(nm);
		}
		public double InNM
		{
			get { return _NM; }
			set { _NM = value; }
		}
		public double InMeters
		{
			get { return _NM * 1852.0; }
		}
		/// <summary>
		/// Central angle on the earth.
		/// </summary>
		public double InRad
		{
			get { return _NM / EarthRadius; }
		}
		public static Distance operator -(Distance a, Distance b)
		{
			return new Distance(a._NM - b._NM);
		}
		public override string ToString()
		{
			return string.Format("{0} NM", _NM);
		}
	}
}
