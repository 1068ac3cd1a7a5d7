using System;

namespace Torrimex.Navsuite.Geo
{
	/// <summary>
	/// Angle held in degrees; + and - do not normalise.
	/// </summary>
	[Serializable]
	public struct Angle
	{
		public const double RadToDeg = 180.0 / Math.PI;
		public static readonly Angle Zero = new Angle(0.0);
		double _Deg;
		Angle(double deg)
		{
			_Deg = deg;
		}
		public static Angle Deg(double deg)
		{
			return new Angle(deg);
		}
		public static Angle Rad(double rad)
		{
			return new Angle(rad * RadToDeg);
		}
		public double InDeg
		{
			get { return _Deg; }
			set { _Deg = value; }
		}
		public double InRad
		{
			get { return _Deg / RadToDeg; }
		}
		public static Angle operator +(Angle a, Angle b)
		{
			return new Angle(a._Deg + b._Deg);
		}
		public static Angle operator -(Angle a, Angle b)
		{
			return new Angle(a._Deg - b._Deg);
		}
		/// <summary>
		/// Brings this angle into -180..180 degrees.
		/// </summary>
		public void To180()
		{
			_Deg = Math.IEEERemainder(_Deg, 360.0);
		}
		/// <summary>
		/// Makes this angle non-negative.
		/// </summary>
		public void Abs()
		{
			_Deg = Math.Abs(_Deg);
		}
		public Angle Opposite()
		{
			return new Angle(_Deg < 180.0 ? _Deg + 180.0 : _Deg - 180.0);
		}
		/// <summary>
		/// Splits the size of this angle into whole degrees and minutes; north is true for a
		/// non-negative angle.
		/// </summary>
		public void ToDegMin(out int deg, out double min, out bool north)
		{
			double d = Math.Abs(_Deg);
			deg = (int)d;
			min = (d - deg) * 60.0;
			north = _Deg >= 0;
		}
	}
}
