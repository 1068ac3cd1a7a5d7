/*
 * Stores a pair of TD values as integers scaled by Factor (10), keeping one decimal place, plus
 * the GRI and pair name when built from a position. Parse reads text through ParseOne, the
 * position constructors call PhantomLoranCalc, and ToPosition works back to a position starting
 * from a seed.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
	[Serializable]
	public struct TDPair
	{
		int _Va;
		int _Vb;
		int _GRI;
		string _TdsPair;
		private static double Factor = 10.0;
		public static TDPair? Parse(string a, string b)
		{
			int? va = ParseOne(a);
			if(!va.HasValue)
				return null;
			int? vb = ParseOne(b);
			if(!vb.HasValue)
				return null;
			return new TDPair(va.Value,vb.Value);
		}
		private static int? ParseOne(string s)
		{
			decimal d;
			if(decimal.TryParse(s,out d))
			{
				// decimal.Round rounds halves to even, so 12.35 gives 123.5 and then 124, and
				// 12.25 gives 122.5 and then 122.
				return (int)decimal.Round(d * (decimal)Factor);
			}
			return null;
		}
		public TDPair(int va, int vb)
		{
			_Va = va;_Vb = vb;
			_GRI = 0;
			_TdsPair = string.Empty;
		}
		public TDPair(double tda, double tdb)
		{
			_Va = _Vb = 0;
			_GRI = 0;
			_TdsPair = string.Empty;
			Set(tda,tdb);
		}
		public TDPair(short gri, GlobePoint pos, string pair) : this(gri,pos,pair,false)
		{
		}
		public TDPair(short gri, GlobePoint pos, string pair, bool quick)
		{
			_GRI = Torrimex.Navsuite.Common.PhantomLoranCalc.GRI(gri);
			_TdsPair = pair;
			double tda,tdb;
			Torrimex.Navsuite.Common.PhantomLoranCalc.TDs(gri,pos.Lat,pos.Lon,out tda,out tdb,pair,quick);
			_Va = _Vb = 0;
			Set(tda,tdb);
		}
		void Set(double tda, double tdb)
		{
			// A value at or above int.MaxValue/Factor would overflow the scaled int, so it is
			// skipped and the field keeps its earlier value, which is 0 from the constructors.
			double maxTD = int.MaxValue / Factor;
			if(tda < maxTD)
			{
				_Va = Convert.ToInt32(tda * Factor);
			}
			if(tdb < maxTD)
			{
				_Vb = Convert.ToInt32(tdb * Factor);
			}
		}
		public string TdsPair
		{
			get { return _TdsPair; }
		}
		public int GRI
		{
			get { return _GRI; }
		}
		public int Va
		{
			get { return _Va; }
		}
		public int Vb
		{
			get { return _Vb; }
		}
		public double TDa
		{
			get { return _Va/Factor; }
		}
		public double TDb
		{
			get { return _Vb/Factor; }
		}
		public bool IsNull
		{
			// A zero in either scaled value counts as null, and this is also what Set leaves
			// behind for out-of-range inputs.
			get { return _Va == 0 || _Vb == 0; }
		}
		public GlobePoint ToPosition(short gri, GlobePoint seed)
		{
			double lat = seed.Lat;
			double lon = seed.Lon;
			Common.PhantomLoranCalc.LatLon(gri,TDa,TDb,ref lat,ref lon);
			return new GlobePoint(lat,lon);
		}
		public override bool Equals(object obj)
		{
			if(obj is TDPair)
			{
				TDPair pair = (TDPair)obj;
				return _Va == pair.Va && _Vb == pair.Vb;
			}
			return false;
		}
		public override int GetHashCode()
		{
			return _Va ^ _Vb;
		}
		public override string ToString()
		{
			return string.Format("TDs({0:0.0},{1:0.0})",_Va/Factor,_Vb/Factor);
		}
	}
}
