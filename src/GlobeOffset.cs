using System;

namespace Torrimex.Navsuite.Geo
{
	/// <summary>
	/// Reference offset of a feature.
	/// </summary>
	public struct GlobeOffset
	{
		private Distance _Range;
		private Angle _Bearing;
		/// <summary>
		/// Non calculated range/bearing offset.
		/// </summary>
		public GlobeOffset(Distance range, Angle bearing)
		{
			_Range = range;
			_Bearing = bearing;
		}
		/// <summary>
		/// The range/bearing offset between two points.
		/// </summary>
		public GlobeOffset(GlobePoint pos1, GlobePoint pos2, Curve curve) 
		{
			IGlobeCalc calc = GlobeCalc.Instance(curve); 
			_Range = calc.Length(pos1, pos2);
			_Bearing = calc.Course(pos1, pos2);
		}
		public Distance Range
		{
			get {return _Range;}
			set {_Range = value;}
		}
		public Angle Bearing
		{
			get{return _Bearing;}
			set{_Bearing=value;}
		}
		public GlobePoint Calc(GlobePoint pos, Curve curve) 
		{
			IGlobeCalc calc = GlobeCalc.Instance(curve);
			return calc.Travel(pos, _Bearing, _Range);
		}
		/// <summary>
		/// This is a mutable static field, so any assignment changes it for every user.
		/// </summary>
		public static GlobeOffset Null = new GlobeOffset(Distance.Zero, Angle.Zero);
	}
}
