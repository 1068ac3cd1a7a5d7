/*
 * Implements the globe calculator on a sphere with great-circle formulas, taking positions in
 * radians and converting distances through the Earth radius in nautical miles. Several methods
 * negate longitude before their spherical formulas run and negate it back afterwards. Length,
 * Course and Travel are the building blocks. TrackDistance, offset positions and closest approach
 * compose them, and Intersection uses the private vector helpers.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
	public class GreatCircleCalc : CommonCalc
	{
		internal GreatCircleCalc()
		{
		}
								  
		#region Implementation
		protected override double CourseRad(GlobePoint pos1, GlobePoint pos2)
		{
			double lat1 = pos1.Lat;
			double lon1 = pos1.Lon;
			double lat2 = pos2.Lat;
			double lon2 = pos2.Lon;
			
			// At a pole the formula below is undefined, so a start at the north pole returns π
			// (south) and one at the south pole returns 0 (north).
			if(IsPole(pos1))
			{
				return lat1 > 0.0 ? Math.PI : 0.0;
			}
			
			// Atan2 returns a value in -π..π, so courses with a negative east component come out
			// negative.
			return(Math.Atan2(Math.Sin(lon2-lon1) * Math.Cos(lat2), Math.Cos(lat1) * Math.Sin(lat2)
				- Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(lon2 - lon1)));
		}
		public override GlobePoint[] IntermediatePositions(GlobePoint pos1, GlobePoint pos2, int n, bool inclusive)
		{
			// The n interior points divide the arc into n+1 equal parts; for example, n=3 gives
			// fractions 0.25, 0.5 and 0.75.
			double segs = 1.0 / (n+1);										// fraction of the total length per interval
			
			// distance between points
			double d=Length(pos1, pos2).InRad;
			double a =  pos1.Lat;
			double b = -pos1.Lon;
			double c =  pos2.Lat;
			double d2= -pos2.Lon;

			GlobePoint[] pts;
			int idx=0;
			// The inclusive form puts copies of the endpoints at indices 0 and n+1 and fills
			// indices 1..n. Otherwise only the n interior points are returned.
			if(inclusive)
			{
				pts = new GlobePoint[n+2];
				pts[0] = new GlobePoint(pos1);
				pts[n+1] = new GlobePoint(pos2);
				idx = 1;
			}
			else
			{
				pts = new GlobePoint[n];
			}
			for (int i=0; i < n; i++)
			{
				// fraction of d where point is located
				double f = (i+1) * segs;	

				// weights for interpolating between (x1 y1) and (x2 y2)
				double A = Math.Sin((1-f)*d) / Math.Sin(d);
				// Spherical interpolation weights. sin(d) is zero for coincident or antipodal
				// endpoints, which gives a zero divisor.
				double B = Math.Sin(    f *d) / Math.Sin(d);
					
				// unit vector representation of points
				double x  = A * Math.Cos(a) * Math.Cos(b) 
							+ B * Math.Cos(c) * Math.Cos(d2);
				double y  = A * Math.Cos(a) * Math.Sin(b)
							+ B * Math.Cos(c) * Math.Sin(d2);
				double z  = A * Math.Sin(a) + B * Math.Sin(c);
 
				// convert back to lat/lon
				double lat = Math.Atan2(   z, Math.Sqrt(x*x + y*y));
				double lon = Math.Atan2(y, x);
 
				pts[idx++] = new GlobePoint(lat, -lon);
			}
			return pts;
		}

		public override Distance Length(GlobePoint pos1, GlobePoint pos2)
		{
			if(pos1.Lat==pos2.Lat && pos1.Lon==pos2.Lon)
				return Distance.Zero;

			// The Earth radius in NM converts the central angle into nautical miles.
			return Distance.NM(Distance.EarthRadius * DistanceRad(pos1.Lat, pos1.Lon, pos2.Lat, pos2.Lon));
		}

		/// <summary>
		/// Haversine central angle in radians between the two positions.
		/// </summary>
		static private double DistanceRad(double lat1, double lon1, double lat2, double lon2)
		{
			double dLon = (lon2 - lon1);
			double dLat = (lat2 - lat1);

			double t1 =  Math.Sin(dLat/2);
			double t2 =  Math.Sin(dLon/2);
			double a = t1*t1 + Math.Cos(lat1)* Math.Cos(lat2) * t2*t2;
			double c = 2 * Math.Atan2 (Math.Sqrt(a), Math.Sqrt(1-a));
			return c;
		}

		public override GlobePoint Travel(GlobePoint pos, Angle course, Distance dist)
		{
			// let a = travelLat, b = travelLon, c = course, d = dist
			double a = pos.Lat;
			double b = pos.Lon;
			double c = course.InRad;
			double d = dist.InRad;

			double lat = Math.Asin(Math.Sin(a)*Math.Cos(d)+Math.Cos(a)*Math.Sin(d)*Math.Cos(c));
			double dlon = Math.Atan2(Math.Sin(c)*Math.Sin(d)*Math.Cos(a),Math.Cos(d)-Math.Sin(a)*Math.Sin(lat));
			// In the negated-longitude frame dlon is subtracted and the sum is wrapped by modulo.
			// The return statement negates it back.
			double lon = (-b - dlon + Math.PI) % (2*Math.PI) - Math.PI;  // normalise to -180..+180
			return new GlobePoint(lat, -lon);
		}

		public override void TrackDistance(GlobePoint pos1, GlobePoint pos2, GlobePoint x, out Distance xtd, out Distance atd)
		{
			Distance d1 = Length(pos1, x);
			Angle b1 = Course(pos1, x);
			Angle b12 = Course(pos1, pos2);

			// The angle between the track and the line to x. Its sine gives the sign of xtd.
			Angle d = b1-b12;

			double d2 = d1.InRad;
			double sinDXTR = Math.Sin(d2) * Math.Sin(d.InRad);
			double dxt = Math.Asin(sinDXTR);
			xtd = Distance.NM(Distance.EarthRadius * dxt);

			// Within 25 NM on both counts a flat approximation, d1·cos(d), is used. Farther out
			// the spherical formula is used, and its sign is restored from cos(d) because Acos is
			// never negative.
			if (xtd.InNM<25 && d1.InNM<25)
			{
				atd = Distance.NM(d1.InNM * Math.Cos(d.InRad));
			}
			else
			{
				atd = Distance.NM(Distance.EarthRadius * Math.Acos(Math.Cos(d2) / Math.Cos(dxt)));

				if(Math.Cos(d.InRad)<0) 
					atd = Distance.NM(-atd.InNM);
			}
		}

		public override GlobePoint[] CalculateOffsetPositions(GlobePoint p1, GlobePoint p2, Distance xtd)
		{
			// Indices 0 and 1 are p1 and p2 moved xtd along course+90°. Indices 2 and 3 are moved
			// the same distance on the opposite side.
			GlobePoint[] pts = new GlobePoint[4];

			Angle crs=Course(p1, p2);
			crs += Angle.Deg(90);

			pts[0] = new GlobePoint(Travel(p1, crs, xtd));
			pts[1] = new GlobePoint(Travel(p2, crs, xtd));

			crs=crs.Opposite();

			pts[2] = new GlobePoint(Travel(p1, crs, xtd));
			pts[3] = new GlobePoint(Travel(p2, crs, xtd));

			return pts;
		}
		private double[] UnitVector(double lat, double lon)
		{
			double[] v = new double[3];
			v[0] = Math.Cos(lat) * Math.Cos(lon);
			v[1] = -Math.Cos(lat) * Math.Sin(lon);
			v[2] = Math.Sin(lat);
			return v;
		}
		/// <summary>
		/// Atan2 works on ratios, so v need not be unit length. The -y matches the sign flip used
		/// in UnitVector.
		/// </summary>
		private void LatLon(double[] v, out double lat, out double lon)
		{
			double x = v[0];
			double y = v[1];
			double z = v[2];
			lat = Math.Atan2(z, Math.Sqrt(x*x + y*y));
			lon = Math.Atan2(-y, x);
		}
		/// <summary>
		/// Returns the cross product of two positions' unit vectors, written through sums and
		/// differences of their coordinates. Its length is not 1.
		/// </summary>
		private double[] CrossProduct(double lat1, double lon1, double lat2, double lon2)
		{
			double[] v = new double[3];
			v[0] = 
				+ Math.Sin(lat1 - lat2) * Math.Sin((lon1 + lon2)/2) * Math.Cos((lon1 - lon2)/2)
				- Math.Sin(lat1 + lat2) * Math.Cos((lon1 + lon2)/2) * Math.Sin((lon1 - lon2)/2);
			v[1] = 
				+ Math.Sin(lat1 - lat2) * Math.Cos((lon1 + lon2)/2) * Math.Cos((lon1 - lon2)/2)
				+ Math.Sin( lat1 + lat2) * Math.Sin((lon1 + lon2)/2) * Math.Sin((lon1 - lon2)/2);
			v[2] = 
				+ Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(lon1 - lon2);
			return v;
		}
		private double[] CrossProduct(double[] e1, double[] e2)
		{
			double x = e1[0];
			double y = e1[1];
			double z = e1[2];
			double u = e2[0];
			double v = e2[1];
			double w = e2[2];
			double[] result = new double[3];			
			result[0] = y*w - v*z;
			result[1] = z*u - w*x;
			result[2] = x*v - y*u;
			return result;
		}
		/// <summary>
		/// Scales to unit length in place; a zero vector divides by zero.
		/// </summary>
		private void Normalize(double[] e)
		{
			double x = e[0];	
			double y = e[1];
			double z = e[2];
			double d = Math.Sqrt(x*x + y*y + z*z);
			e[0] = x / d;
			e[1] = y / d;
			e[2] = z / d;			
		}

		public override bool Intersection(GlobePoint p1, Angle a1, GlobePoint p2, Angle a2, out GlobePoint i1,  out GlobePoint i2)
		{
            try
            {
                // Each course is extended 2000 NM to give a second point on its great circle. The
                // normalized cross products are the circles' poles, and crossing them points to
                // one of the two antipodal intersections.
                Distance d = Distance.NM(2000);
                double x1 = p1.Lat;
                double y1 = -p1.Lon;
                GlobePoint pq = Travel(p1, a1, d);
                double x2 = pq.Lat;
                double y2 = -pq.Lon;
                double x3 = p2.Lat;
                double y3 = -p2.Lon;
                GlobePoint pr = Travel(p2, a2, d);
                double x4 = pr.Lat;
                double y4 = -pr.Lon;

                double[] v1 = CrossProduct(x1, y1, x2, y2);
                double[] v2 = CrossProduct(x3, y3, x4, y4);
                Normalize(v1);
                Normalize(v2);
                double[] v3 = CrossProduct(v1, v2);
                double lat, lon;
                LatLon(v3, out lat, out lon);
                i1 = new GlobePoint(lat, -lon);
                // The second intersection is the antipode: negated latitude and longitude shifted
                // by π.
                i2 = new GlobePoint(-lat, -lon - Math.PI);
                return true;
            }
            catch
            {
                i1 = i2 = GlobePoint.Zero;
                return false;
            }
		}

		public override void ClosestApproach(GlobePoint ourPos, Vector ourVec, GlobePoint theirPos, Vector theirVec,
			out GlobePoint ourCPA, out GlobePoint theirCPA, out Duration tCPA, out Distance distCPA)
		{
			// Builds a 10-minute relative-motion leg: their position is advanced by their vector,
			// then moved back by ours. theirPos→futureOurPos is then their motion as seen from our
			// ship.
			Duration future = Duration.Minutes(10);

			GlobePoint futurePos = Travel(theirPos, theirVec, future);
			GlobePoint futureOurPos = Travel(futurePos, ourVec.Opposite(), future);

			Distance relativeDistance = Length(theirPos, futureOurPos);
			Distance xtd, atd;
			TrackDistance(theirPos, futureOurPos, ourPos, out xtd, out atd);
			// Time to CPA scales the along-track distance by the relative distance covered in 10
			// minutes. Equal vectors leave no relative motion, so the range holds and CPA is now.
			// A negative result means CPA has already passed.
			if(relativeDistance.InNM < 1e-9)
				tCPA = Duration.Minutes(0);
			else
				tCPA = Duration.Minutes(atd.InNM/relativeDistance.InNM*future.InMinutes);

			// Both ships are advanced by tCPA. For example, a 2 NM relative leg with a 3 NM
			// along-track distance gives 15 minutes.
			ourCPA = Travel(ourPos, ourVec, tCPA);
			theirCPA = Travel(theirPos, theirVec, tCPA);
			distCPA = Length(ourCPA, theirCPA);
		}
		#endregion
	}
}
