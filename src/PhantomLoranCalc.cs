using System;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Common
{
	/// <summary>
	/// Loran-C time differences of chain 9960 on the WGS84 ellipsoid. Latitudes and longitudes
	/// are in radians, TDs in microseconds.
	/// </summary>
	public static class PhantomLoranCalc
	{
		const short ChainGri = 9960;
		/// <summary>
		/// Propagation velocity in metres per microsecond.
		/// </summary>
		const double Velocity = 299.69162;
		const double A = 6378137.0;
		const double F = 1.0 / 298.257223563;
		const string Secondaries = "WXYZ";
		/// <summary>
		/// Station tables: master first, then the secondaries in the order of Secondaries.
		/// </summary>
		static readonly double[] _Lat = {
			Dms(42, 42, 50.716), Dms(46, 48, 27.305), Dms(41, 15, 11.984), Dms(34, 3, 46.208), Dms(39, 51, 7.658)};
		static readonly double[] _Lon = {
			-Dms(76, 49, 33.308), -Dms(67, 55, 37.159), -Dms(69, 58, 38.541), -Dms(77, 54, 46.1), -Dms(87, 29, 11.586)};
		static readonly double[] _ED = {0.0, 13797.20, 26969.93, 42221.65, 57162.06};

		static double Dms(int deg, int min, double sec)
		{
			return (deg + min / 60.0 + sec / 3600.0) / Angle.RadToDeg;
		}
		static void CheckGri(short gri)
		{
			if(gri != ChainGri)
				throw new ArgumentException("unknown GRI " + gri, "gri");
		}
		static int Secondary(char letter)
		{
			int s = Secondaries.IndexOf(letter);
			if(s < 0)
				throw new ArgumentException("chain has no secondary " + letter, "pair");
			return s + 1;
		}
		/// <summary>
		/// The group repetition interval in microseconds.
		/// </summary>
		public static int GRI(short gri)
		{
			CheckGri(gri);
			return gri * 10;
		}
		/// <summary>
		/// TDs of the two secondaries named by pair. Quick uses the great-circle distance and no
		/// secondary phase factor.
		/// </summary>
		public static void TDs(short gri, double lat, double lon, out double tda, out double tdb, string pair, bool quick)
		{
			CheckGri(gri);
			tda = TD(Secondary(pair[0]), lat, lon, quick);
			tdb = TD(Secondary(pair[1]), lat, lon, quick);
		}
		/// <summary>
		/// Newton's method from the given position to the one whose TDs are tda and tdb.
		/// </summary>
		public static void LatLon(short gri, double tda, double tdb, ref double lat, ref double lon)
		{
			CheckGri(gri);
			int sa = Nearest(tda);
			int sb = Nearest(tdb);
			const double h = 1e-7;
			for(int i = 0; i < 30; i++)
			{
				double fa = TD(sa, lat, lon, false) - tda;
				double fb = TD(sb, lat, lon, false) - tdb;
				double aLat = (TD(sa, lat + h, lon, false) - tda - fa) / h;
				double aLon = (TD(sa, lat, lon + h, false) - tda - fa) / h;
				double bLat = (TD(sb, lat + h, lon, false) - tdb - fb) / h;
				double bLon = (TD(sb, lat, lon + h, false) - tdb - fb) / h;
				double det = aLat * bLon - aLon * bLat;
				double dLat = (fa * bLon - fb * aLon) / det;
				double dLon = (aLat * fb - bLat * fa) / det;
				lat -= dLat;
				lon -= dLon;
				if(Math.Abs(dLat) < 1e-9 && Math.Abs(dLon) < 1e-9)
					break;
			}
		}
		/// <summary>
		/// The secondary whose emission delay lies nearest to td.
		/// </summary>
		static int Nearest(double td)
		{
			int best = 1;
			for(int s = 2; s < _ED.Length; s++)
			{
				if(Math.Abs(td - _ED[s]) < Math.Abs(td - _ED[best]))
					best = s;
			}
			return best;
		}
		static double TD(int s, double lat, double lon, bool quick)
		{
			return _ED[s] + Time(s, lat, lon, quick) - Time(0, lat, lon, quick);
		}
		static double Time(int station, double lat, double lon, bool quick)
		{
			if(quick)
			{
				GlobePoint from = new GlobePoint(_Lat[station], _Lon[station]);
				return GlobeCalc.Instance(Curve.GreatCircle).Length(from, new GlobePoint(lat, lon)).InMeters / Velocity;
			}
			double t = Geodesic(_Lat[station], _Lon[station], lat, lon) / Velocity;
			if(t == 0.0)
				return t;
			// secondary phase factor over seawater
			if(t >= 537.0)
				return t + 129.04398 / t - 0.40758 + 0.00064576438 * t;
			return t + 2.7412979 / t - 0.011402 + 0.00032774624 * t;
		}
		/// <summary>
		/// Vincenty's inverse formula: metres between two points on the ellipsoid.
		/// </summary>
		static double Geodesic(double lat1, double lon1, double lat2, double lon2)
		{
			double b = A * (1 - F);
			double l = lon2 - lon1;
			double u1 = Math.Atan((1 - F) * Math.Tan(lat1));
			double u2 = Math.Atan((1 - F) * Math.Tan(lat2));
			double sinU1 = Math.Sin(u1), cosU1 = Math.Cos(u1);
			double sinU2 = Math.Sin(u2), cosU2 = Math.Cos(u2);
			double lambda = l;
			double sinSigma = 0, cosSigma = 0, sigma = 0, cos2Alpha = 0, cos2SigmaM = 0;
			for(int i = 0; i < 100; i++)
			{
				double sinLambda = Math.Sin(lambda), cosLambda = Math.Cos(lambda);
				double p = cosU1 * sinU2 - sinU1 * cosU2 * cosLambda;
				sinSigma = Math.Sqrt(cosU2 * sinLambda * cosU2 * sinLambda + p * p);
				if(sinSigma == 0.0)
					return 0.0;
				cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
				sigma = Math.Atan2(sinSigma, cosSigma);
				double sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
				cos2Alpha = 1 - sinAlpha * sinAlpha;
				cos2SigmaM = cos2Alpha != 0.0 ? cosSigma - 2 * sinU1 * sinU2 / cos2Alpha : 0.0;
				double c = F / 16 * cos2Alpha * (4 + F * (4 - 3 * cos2Alpha));
				double previous = lambda;
				lambda = l + (1 - c) * F * sinAlpha *
					(sigma + c * sinSigma * (cos2SigmaM + c * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
				if(Math.Abs(lambda - previous) < 1e-12)
					break;
			}
			double uu = cos2Alpha * (A * A - b * b) / (b * b);
			double bigA = 1 + uu / 16384 * (4096 + uu * (-768 + uu * (320 - 175 * uu)));
			double bigB = uu / 1024 * (256 + uu * (-128 + uu * (74 - 47 * uu)));
			double deltaSigma = bigB * sinSigma * (cos2SigmaM + bigB / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)
				- bigB / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
			return b * bigA * (sigma - deltaSigma);
		}
	}
}
