/*
 * Base for globe calculators: subclasses supply the radian course, length, travel, track-distance,
 * intersection and closest-approach math, and this class builds shared helpers on top of them.
 * Course wraps the subclass's radian result in an Angle. The vector form of Travel turns speed and
 * duration into a distance. The cross-track and along-track helpers each run the full
 * TrackDistance and keep one of its outputs.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
	public abstract class CommonCalc : IGlobeCalc
	{
		#region Implementation
		private const double DR = 180 / Math.PI;

		protected abstract double CourseRad(GlobePoint pos1, GlobePoint pos2);
		public abstract GlobePoint[] IntermediatePositions(GlobePoint pos1, GlobePoint pos2, int n, bool inclusive);
		public abstract Distance Length(GlobePoint pos1, GlobePoint pos2);
		public abstract GlobePoint Travel(GlobePoint pos, Angle course, Distance dist);
		public abstract void TrackDistance(GlobePoint pos1, GlobePoint pos2, GlobePoint x, out Distance xtd, out Distance atd);
		public abstract GlobePoint[] CalculateOffsetPositions(GlobePoint p1, GlobePoint p2, Distance xtd);
		public abstract bool Intersection(GlobePoint p1, Angle crs1, GlobePoint p2, Angle crs2, out GlobePoint i1,  out GlobePoint i2);
		public abstract void ClosestApproach(GlobePoint ourPos, Vector ourVec, GlobePoint theirPos, Vector theirVec,
			out GlobePoint ourCPA, out GlobePoint theirCPA, out Duration tCPA, out Distance distCPA);
		#endregion
		public CommonCalc()
		{
		}
		#region Interface
		/// <summary>
		/// epsilon is in degrees, and the longitude tolerance is widened by 1/cos of the mean
		/// latitude so that east-west spacing counts as ground distance. For example, at 60°
		/// latitude an epsilon of 0.01 allows 0.02° of longitude. Toward a pole the cosine tends to
		/// zero and the tolerance grows without bound.
		/// </summary>
		public bool Equal(GlobePoint pos1, GlobePoint pos2, double epsilon)
		{
			double latm = (pos1.Lat+pos2.Lat)/2.0;
			double epsilonLon = epsilon / Math.Cos(latm);
			return (Math.Abs(pos1.Lat-pos2.Lat)*DR < epsilon)
				&& (Math.Abs(pos1.Lon-pos2.Lon)*DR < epsilonLon); 
		}

		public bool IsPole(GlobePoint pos)
		{
			// Any latitude whose magnitude exceeds this radian threshold, just under π/2, counts
			// as a pole.
			return Math.Abs(pos.Lat) > 1.5707954541302704;
		}

		public Angle Course(GlobePoint pos1, GlobePoint pos2)
		{
			return Angle.Rad(CourseRad(pos1, pos2));
		}
		public GlobePoint Travel(GlobePoint pos, Vector vec, Duration dur)
		{
			return Travel(pos, vec.Course, vec.Speed.Travel(dur));
		}

		public Distance CrossTrackDistance(GlobePoint pos1, GlobePoint pos2, GlobePoint x)
		{
			Distance xtd, atd;
			TrackDistance(pos1, pos2, x, out xtd, out atd);
			return xtd;
		}
		public Distance AlongTrackDistance(GlobePoint pos1, GlobePoint pos2, GlobePoint x)
		{
			Distance xtd, atd;
			TrackDistance(pos1, pos2, x, out xtd, out atd);
			return atd;
		}
		/// <summary>
		/// Projects ground speed onto the azimuth by the cosine of the difference. For example, 10
		/// knots at 60° off the azimuth gives 5 knots, and a difference beyond 90° gives a negative
		/// result.
		/// </summary>
		public Speed VelocityMadeGood(Vector ground, Angle azimuth)
		{
			Angle angle = ground.Course-azimuth;
			return Speed.Knots(ground.Speed.InKnots*Math.Cos(angle.InRad));
		}
		#endregion
	}
}
