/*
 * Holds a latitude and longitude in radians as a small value type that is itself a geometry, with
 * equality at set tolerances, grid snapping, a static shift and text forms. GridCoord splits one
 * coordinate in degrees into whole degrees and thousandths of a minute, and can step it by one
 * such unit. The angle constructors fold longitude back toward -π..π, while the descriptor and
 * degree setters store values as given.
 */
using System;
using System.Reflection;

namespace Torrimex.Navsuite.Geo
{
	[Serializable]
	[Obfuscation(Feature="renaming")]
	public struct GlobePoint: IGeometry
	{
		public static readonly GlobePoint Zero = new GlobePoint(0,0);
		public static readonly GlobePoint NorthPole = new GlobePoint(Angle.Deg(90),Angle.Zero);
		public static readonly GlobePoint SouthPole = new GlobePoint(Angle.Deg(-90),Angle.Zero);
		public static readonly GlobePoint TorrimexNZ = new GlobePoint(Angle.Deg(-36.8062),Angle.Deg(174.7429));
		public static readonly GlobePoint WaitemataHarbour = new GlobePoint(Angle.Deg(-36.8333),Angle.Deg(174.75));
		const double ArcMinute = 1.0 / (180.0 * 60.0) * Math.PI;
		static double[] _Accuracy;
		static GlobePoint()
		{
			// _Accuracy[i] is one arc minute in radians divided by 10^i, so index 0 is one minute
			// and index 5 is a hundred-thousandth of a minute.
			_Accuracy = new double[6];
			double acc = 1;
			for(int i = 0; i < _Accuracy.Length; i++)
			{
				_Accuracy[i] = ArcMinute / acc;
				acc *= 10;
			}
		}
		/// <summary>
		/// The shift is static, so one offset applies to the Shifted and Unshifted results of every
		/// point.
		/// </summary>
		static double _ShiftLat;
		public static double ShiftLat
		{
			get { return _ShiftLat; }
			set { _ShiftLat = value; }
		}
		static double _ShiftLon;
		public static double ShiftLon
		{
			get { return _ShiftLon; }
			set { _ShiftLon = value; }
		}
		double _Lat, _Lon;
		public GlobePoint(double latRad, double lonRad)
		{
			_Lat = latRad;
			_Lon = lonRad;
			Check();
		}
		public GlobePoint(Angle lat, Angle lon)
		{
			_Lat = lat.InRad;
			_Lon = lon.InRad;
			Check();
		}
		[System.Xml.Serialization.XmlIgnore]
		public bool IsZero
		{
			get { return _Lat == 0 && _Lon == 0; }
		}
		[System.Xml.Serialization.XmlIgnore]		
		public string Descriptor
		{
			get { return string.Format("P+{0}+{1}", _Lat.ToString("R"), _Lon.ToString("R")); }
			set
			{
				GeometryDescriptor desc = new GeometryDescriptor(value);
				_Lat = desc.GetDouble(0);
				_Lon = desc.GetDouble(1);
			}
		}
		void Check()
		{
			// One full turn is added or removed, so an input such as 1.5π becomes -0.5π; latitude
			// is never adjusted.
			if(_Lon > Math.PI)
				_Lon -= 2 * Math.PI;
			else if(_Lon < -Math.PI)
				_Lon += 2 * Math.PI;
		}
		public GlobePoint(IPosition p)
		{
			_Lat = p.Position._Lat;
			_Lon = p.Position._Lon;
		}
		[System.Xml.Serialization.XmlIgnore]		
		public Angle LatAngle
		{
			get { return Angle.Rad(_Lat); }
		}
		[System.Xml.Serialization.XmlIgnore]		
		public Angle LonAngle
		{
			get { return Angle.Rad(_Lon); }
		}
		public void SnapToGrid()
		{
			// Truncates each coordinate toward zero to a whole thousandth of a minute through
			// GridCoord.
			GridCoord latGrid,lonGrid;
			latGrid = new GridCoord(LatAngle.InDeg);
			lonGrid = new GridCoord(LonAngle.InDeg);
			_Lat = latGrid.InRad;
			_Lon = lonGrid.InRad;
		}
		public GlobePoint Shifted()
		{
			return new GlobePoint(_Lat + _ShiftLat,_Lon + _ShiftLon);
		}
		public GlobePoint Unshifted()
		{
			return new GlobePoint(_Lat - _ShiftLat, _Lon - _ShiftLon);
		}
		[System.Xml.Serialization.XmlIgnore]
		public double Lat
		{
			get { return _Lat; }
		}
		[System.Xml.Serialization.XmlIgnore]
		public double Lon
		{
			get { return _Lon; }
		}
		public double LatDeg
		{
			get { return _Lat * Angle.RadToDeg; }
			set { _Lat = value / Angle.RadToDeg; }
		}
		public double LonDeg
		{
			get { return _Lon * Angle.RadToDeg; }
			set { _Lon = value / Angle.RadToDeg; }
		}
		public void Draw(IGlobeContext g)
		{
			g.DrawPoint(this);
		}
		public bool Contains(GlobePoint p)
		{
			return p.Lat == Lat && p.Lon == Lon;
		}
		#region IPosition
		[System.Xml.Serialization.XmlIgnore]
		public GlobePoint Position
		{
			get { return this; }
			set
			{
				_Lat = value.Lat;
				_Lon = value.Lon;
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public Angle Bearing
		{
			get { return Angle.Zero; }
			set {}
		}
		#endregion
		public bool Equals(GlobePoint pos, int acc)
		{
			// acc picks the tolerance: 0 means within one arc minute and each step is ten times
			// tighter; values above 5 use index 5, so acc = 2 means within 0.01 minute.
			double threshold = _Accuracy[Math.Min(_Accuracy.Length-1,acc)];
			return Math.Abs(_Lat - pos.Lat) < threshold &&
				Math.Abs(_Lon - pos.Lon) < threshold;
		}
		
		public bool ExactlyEquals(GlobePoint pos)
		{
			return _Lat == pos._Lat && _Lon == pos._Lon;
		}
		public override bool Equals(Object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if(obj.GetType() != typeof(GlobePoint))
			{
				return false;
			}
			GlobePoint other = (GlobePoint)obj;
			return _Lat == other._Lat && _Lon == other._Lon;
		}
		public override int GetHashCode()
		{
			// The hash is the sum of lat and lon scaled by 1e5 and rounded, so points with the
			// same sum collide and Equals has to tell them apart.
			double d = _Lat + _Lon;
			return Convert.ToInt32(d*1.0e+5);
		}
		static string FormatAngle(bool latitude, Angle angle)
		{
			angle.Abs();
			int deg;
			double min;
			bool north;
			angle.ToDegMin(out deg, out min, out north);
			string degS = (north?"":"-")+(latitude?deg.ToString("00"):deg.ToString("000"));
			return string.Format("{0}°{1}'",degS,min.ToString("00.000"));
		}
		public override string ToString()
		{
			string ns = _Lat >= 0 ? "N" : "S";
			string lat = FormatAngle(true,LatAngle);
			string ew = _Lon >= 0 ? "E" : "W";
			string lon = FormatAngle(false,LonAngle);
			return string.Format("{0}{1} {2}{3}",lat,ns,lon,ew);
		}
	}
	public struct GridCoord
	{
		public int Deg;
		public decimal Min;
		public GridCoord(double coord)
		{
			Deg = (int)coord;
			// Minutes are truncated to whole thousandths, not rounded: 12.34567° gives Deg 12 and
			// (int)(0.34567·60000) = 20740, so Min is 20.740. Negative inputs keep both parts
			// negative, so -12.5 gives -12 and -30.000.
			int mins = (int)((coord - Deg) * 60000.0);
			Min = (decimal)mins / 1000;
		}
		public GridCoord(int deg, decimal min)
		{
			if((deg < 0 && min > 0) || (deg > 0 && min < 0))
				throw new ArgumentException("deg & min must have same sign");
			Deg = deg;
			Min = (decimal)(int)(min * 1000) / 1000;
		}
		public double InDeg
		{
			get { return Deg + Convert.ToDouble(Min) / 60.0; }
		}
		public double InRad
		{
			get { return InDeg / Angle.RadToDeg; }
		}
		public void Inc()
		{
			// Steps by one thousandth of a minute. At 180 degrees it wraps to -179° -59.999'.
			// Positive values roll into the next degree after 59.999. For negative degrees, once
			// the minutes pass zero the degree rises by one and the minutes restart at -59.999.
			if(Deg == 180)
			{
				Deg = -179;
				Min = -59.999m;
			}
			else if(Deg >= 0)
			{
				Min += 0.001m;
				if(Min > 59.999m)
				{
					Deg++;
					Min = 0;
				}
			}
			else
			{
				Min += 0.001m;
				if(Min > 0)
				{
					Deg++;
					Min = -59.999m;
				}
			}
		}
		public override string ToString()
		{
			int deg = Math.Abs(Deg);
			decimal min = Math.Abs(Min);
			// The sign comes from either part, so Deg 0 with a negative Min still prints '-'; an
			// exact zero prints a space.
			char sign = (Deg == 0 && Min == 0) ? ' ' : ((Deg < 0 || Min < 0) ? '-' : '+');
			return string.Format("{0}{1}°{2}",sign,deg,min.ToString("00.000"));
		}
	}
}
