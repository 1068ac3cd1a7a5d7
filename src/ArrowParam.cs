/*
 * Draws a line from p1 to p2 with a two-stroke arrowhead placed part way along it, sized either in
 * pixels or as a fraction of the line.
 */
using System;
using System.Drawing;

namespace Torrimex.Navsuite.Geo
{
	public class ArrowParam
	{
		private float _Length;
		private float _Sharpness;
		private float _RelPosition;
		public ArrowParam(float length, float sharpness, float relativePosition)
		{
			_Length=length;
			_Sharpness=sharpness;
			_RelPosition=relativePosition;
		}
		public bool Draw(Graphics g, Pen pen, Point p1, Point p2)
		{
			float length = _Length;
			float deltaX = p1.X - p2.X;
			float deltaY = p1.Y - p2.Y;
			// When the endpoints are within 4 pixels on both axes, only the plain line is drawn
			// and false is returned.
			if(Math.Abs(deltaX)<=4 && Math.Abs(deltaY)<=4)
			{
				g.DrawLine(pen, p1, p2);
				return false;
			}
			// A negative length is a size in pixels: dividing by minus the line length turns it
			// into a positive fraction of the delta. For example, -10 on a 100-pixel line gives
			// 0.1. A positive length is halved.
			if(length<0)
				length /= (-(float)Math.Sqrt(deltaX*deltaX+deltaY*deltaY));
			else
				length /= 2;

			float along = length*_Sharpness; //sharpness
			float lx = length * deltaX;
			float ly = length * deltaY;
			float t1 = along*deltaX;
			float t2 = along*deltaY;
			float x1 = t1 + ly;
			float y1 = t2 - lx;
			float x2 = t1 - ly;
			float y2 = t2 + lx;
			// The head's apex is p2 plus _RelPosition times the p2-to-p1 delta, so 0 puts it at p2
			// and 1 at p1.
			deltaX = _RelPosition * deltaX + p2.X;
			deltaY = _RelPosition * deltaY + p2.Y;
			g.DrawLine(pen, deltaX, deltaY, deltaX + x1, deltaY + y1);
			g.DrawLine(pen, deltaX, deltaY, deltaX + x2, deltaY + y2);
			g.DrawLine(pen, p1, p2);
			return true;
		}
	}
}
