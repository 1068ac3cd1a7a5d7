/*
 * Holds a position as two GridCoord values in whole degrees and thousandths of a minute, and
 * converts to and from GlobePoint in radians. Building from radians truncates to the grid, so a
 * round trip can move a point by up to a thousandth of a minute. The Inc methods step one
 * coordinate by one grid unit.
 */
namespace Torrimex.Navsuite.Geo
{
	public struct GridPoint: IPosition
	{
		GridCoord _Lat;
		GridCoord _Lon;
		public GridPoint(double latRad, double lonRad)
		{
			_Lat = new GridCoord(Angle.Rad(latRad).InDeg);
			_Lon = new GridCoord(Angle.Rad(lonRad).InDeg);
		}
		public GridPoint(GlobePoint pos) : this(pos.Lat,pos.Lon) {}
		public static implicit operator GlobePoint(GridPoint p)
		{
			return new GlobePoint(p);
		}
		public static explicit operator GridPoint(GlobePoint p)
		{
			return new GridPoint(p.Lat,p.Lon);
		}
		public GridCoord LatGrid
		{
			get { return _Lat; }
			set { _Lat = value; }
		}
		public GridCoord LonGrid
		{
			get { return _Lon; }
			set { _Lon = value; }
		}
		public void LonGridInc()
		{
			_Lon.Inc();
		}
		public void LatGridInc()
		{
			_Lat.Inc();
		}
		#region IPosition
		public GlobePoint Position
		{
			get { return new GlobePoint(_Lat.InRad, _Lon.InRad); }
			set
			{
				_Lat = new GridCoord(value.LatDeg);
				_Lon = new GridCoord(value.LonDeg);
			}
		}
		#endregion
	}
}
