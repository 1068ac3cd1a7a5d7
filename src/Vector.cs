using System;

namespace Torrimex.Navsuite.Geo
{
	/// <summary>
	/// Velocity: course and speed.
	/// </summary>
	[Serializable]
	public struct Vector
	{
		Angle _Course;
		Speed _Speed;
		public Vector(Angle course, Speed speed)
		{
			_Course = course;
			_Speed = speed;
		}
		public Angle Course
		{
			get { return _Course; }
			set { _Course = value; }
		}
		public Speed Speed
		{
			get { return _Speed; }
			set { _Speed = value; }
		}
		/// <summary>
		/// Same speed on the reciprocal course.
		/// </summary>
		public Vector Opposite()
		{
			return new Vector(_Course.Opposite(), _Speed);
		}
	}
}
