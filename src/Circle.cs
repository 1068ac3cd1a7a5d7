/*
 * Represents a circular globe area given by a center and radius, optionally meaning everything
 * outside it. Containment uses the great-circle length from the center. The descriptor text stores
 * the flag, curve, center in degrees and radius, so the area can be rebuilt from it.
 */
using System;
using Graphics = System.Drawing.Graphics;
using Point = System.Drawing.Point;

namespace Torrimex.Navsuite.Geo
{
	[Serializable]
	public class Circle: GlobeArea
	{
		GlobePoint _Center;
		Distance _Radius;
		public Circle() : base() {}
		public Circle(GlobePoint center, Distance radius): this(center,radius,false) {}
		public Circle(GlobePoint center, Distance radius, bool outside): base(outside)
		{
			_Center = new GlobePoint(center);
			_Radius = radius;
		}
		public override string Descriptor
		{
			get
			{
				return string.Format("C+{0}+{1}+{2:R}+{3:R}+{4:R}",
					_Outside,(int)_Curve,_Center.LatDeg,_Center.LonDeg,_Radius.InNM);
			}
			set
			{
				GeometryDescriptor desc = new GeometryDescriptor(value);
				_Outside = desc.GetBool(0);
				_Curve = (Curve)desc.GetInt(1);
				// The getter writes the center in degrees, so fields 2 and 3 are divided by
				// Angle.RadToDeg to give the radian values this constructor takes.
				_Center = new GlobePoint(desc.GetDouble(2) / Angle.RadToDeg, desc.GetDouble(3) / Angle.RadToDeg);
				_Radius.InNM = desc.GetDouble(4);
			}
		}
		public override void Draw(IGlobeContext g)
		{
			g.DrawCircle(_Center,_Radius);
		}
		public Distance Radius
		{
			get { return _Radius; }
			set { _Radius = value; }
		}
		public override bool Contains(GlobePoint p)
		{
			return InCircle(p,_Radius) ^ _Outside;
		}
		protected bool InCircle(GlobePoint p, Distance radius)
		{
			IGlobeCalc calc = GlobeCalc.Instance(Curve.GreatCircle);
			// Great circle is used whatever _Curve holds, and the test is strictly below zero, so
			// a point exactly on the radius counts as outside before the outside flag is applied.
			return (calc.Length(_Center,p) - radius).InNM < 0;
		}
		#region IGeometry
		public override GlobePoint Position
		{
			get { return _Center; }
			set { _Center = value; }
		}
		public override Angle Bearing
		{
			get { return Angle.Zero; }
			set {}
		}
		#endregion
		public override string ToString()
		{
			return string.Format("Circle({0} R={1})",_Center,_Radius);
		}
	}
}
