/*
 * Rhumb-line calculator whose members throw InvalidOperationException with the FNI message, except
 * Travel, which returns GlobePoint.Zero. CommonCalc's Course and track-distance helpers call these
 * members and so throw too. Equal, IsPole and VelocityMadeGood do not call them, and the vector
 * Travel yields GlobePoint.Zero.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
	public class RhumbLineCalc : CommonCalc
	{
		/// <summary>
		/// The one message shared by every throwing member.
		/// </summary>
		private readonly string FNI = "feature not implemented";
		internal RhumbLineCalc()
		{
		}
		#region Implementation
		protected override double CourseRad(GlobePoint pos1, GlobePoint pos2)
		{
			throw new InvalidOperationException(FNI);
		}
		public override GlobePoint[] IntermediatePositions(GlobePoint pos1, GlobePoint pos2, int n, bool inclusive)
		{
			throw new InvalidOperationException(FNI);
		}
		public override Distance Length(GlobePoint pos1, GlobePoint pos2)
		{
			throw new InvalidOperationException(FNI);
		}
		/// <summary>
		/// Returns the zero point for any position, course and distance.
		/// </summary>
		public override GlobePoint Travel(GlobePoint pos, Angle course, Distance dist)
		{
			return GlobePoint.Zero;
		}
		public override void TrackDistance(GlobePoint pos1, GlobePoint pos2, GlobePoint x, out Distance xtd, out Distance atd)
		{
			throw new InvalidOperationException(FNI);
		}
		public override GlobePoint[] CalculateOffsetPositions(GlobePoint p1, GlobePoint p2, Distance xtd)
		{
			throw new InvalidOperationException(FNI);
		}
		public override bool Intersection(GlobePoint p1, Angle crs1, GlobePoint p2, Angle crs2, out GlobePoint i1, out GlobePoint i2)
		{
			throw new InvalidOperationException(FNI);
		}
		public override void ClosestApproach(GlobePoint ourPos, Vector ourVec, GlobePoint theirPos, Vector theirVec, out GlobePoint ourCPA, out GlobePoint theirCPA, out Duration tCPA, out Distance distCPA)
		{
			throw new InvalidOperationException(FNI);
		}
		#endregion
	}
}
