/*
 * Abstract base for globe areas, holding the outside flag and curve kind that subclasses read and
 * write directly. Derived types supply the descriptor, drawing, containment, position and bearing.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
	[Serializable]
	public abstract class GlobeArea: IGeometry
	{
		// inside area = false
		public GlobeArea(): this(false) {}
		public GlobeArea(bool outside)
		{
			_Outside = outside;
		}
		// IGeometry
		public bool Outside
		{
			get { return _Outside; }
			set { _Outside = value; }
		}
		public Curve Curve
		{
			get { return _Curve; }
			set { _Curve = value; }
		}
		public abstract string Descriptor { get; set;}
		public abstract void Draw(IGlobeContext g);
		public abstract bool Contains(GlobePoint p);
		public abstract GlobePoint Position { get; set; }
		public abstract Angle Bearing { get; set; }
		protected bool _Outside;
		protected Curve _Curve;
	}
}
