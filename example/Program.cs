/*
 * Shows a chart program's use of the library. It gets a great-circle calculator and prints the
 * course and length between two positions. It builds an area from a descriptor string and tests a
 * nearby point and a far point against it. It then computes a Loran time-difference pair for a
 * position and solves the pair back to a position.
 */
using System;
using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.Geo.Example
{
	/// <summary>
	/// What a chart program does with the library.
	/// </summary>
	class Program
	{
		static void Main()
		{
			IGlobeCalc gc = GlobeCalc.Instance(Curve.GreatCircle);
			GlobePoint from = GlobePoint.WaitemataHarbour;
			GlobePoint to = new GlobePoint(Angle.Deg(-35.2833), Angle.Deg(174.0917));
			Console.WriteLine("From {0} to {1}: course {2:0.0}°, distance {3:0.00} NM",
				from, to, gc.Course(from, to).InDeg, gc.Length(from, to).InNM);

			IGeometry area = new GeometryDescriptor("C+False+0+-36.8333+174.75+2").Create();
			GlobePoint near = gc.Travel(from, Angle.Deg(45), Distance.NM(1));
			Console.WriteLine("{0}: contains {1}: {2}; contains {3}: {4}",
				area, near, area.Contains(near), to, area.Contains(to));

			GlobePoint offshore = new GlobePoint(Angle.Deg(41.5), Angle.Deg(-70.5));
			TDPair tds = new TDPair(9960, offshore, "WX");
			GlobePoint back = tds.ToPosition(9960, new GlobePoint(Angle.Deg(41), Angle.Deg(-71)));
			Console.WriteLine("Loran 9960 WX at {0}: {1}, back to {2}", offshore, tds, back);
		}
	}
}
