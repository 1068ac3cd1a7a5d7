/*
 * Bundles a curve kind, font, pen, brush and arrow parameters into one settable object for
 * drawing. The second constructor takes each setting from another IGraphicsSettings. The font, pen
 * and brush are reference types, so the same objects are then shared with the source, and
 * disposing them affects both.
 */
namespace Torrimex.Navsuite.Geo
{
	//all we need
	public class GraphicsSettings: IGraphicsSettings
	{
		public GraphicsSettings(Curve c, System.Drawing.Font f, System.Drawing.Pen p, System.Drawing.Brush b,
		                        ArrowParam a)
		{
			_Curve = c;
			_Font = f;
			_Pen = p;
			_Brush = b;
			_Arrow = a;
		}
		public GraphicsSettings(IGraphicsSettings s)
		{
			_Curve = s.Curve;
			_Font = s.Font;
			_Pen = s.Pen;
			_Brush = s.Brush;
			_Arrow = s.Arrow;
		}
		#region IGraphicsSettings
		public Curve Curve
		{
			get	{ return _Curve; }
			set { _Curve = value; }
		}
		public System.Drawing.Font Font
		{
			get { return _Font; }
			set { _Font = value; }
		}
		public System.Drawing.Pen Pen
		{
			get { return _Pen; }
			set { _Pen = value; }
		}
		public System.Drawing.Brush Brush
		{
			get { return _Brush; }
			set { _Brush = value; }
		}
		public ArrowParam Arrow
		{
			get { return _Arrow; }
			set { _Arrow = value; }
		}
		#endregion
		Curve _Curve;
		System.Drawing.Font _Font;
		System.Drawing.Pen _Pen;
		System.Drawing.Brush _Brush;
		ArrowParam _Arrow;
	}
}
