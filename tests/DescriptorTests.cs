/*
 * Checks the descriptor round trip. Each geometry's Descriptor text is parsed by
 * GeometryDescriptor, and Create must build the same type with the same descriptor. A line and a
 * point reload to exactly equal values, and a list joined by GeomSep loads as several shapes. An
 * unknown type character makes Create fail.
 */
using System;
using Xunit;

namespace Torrimex.Navsuite.Geo.Tests
{
	public class DescriptorTests
	{
		static GlobePoint P1 = GlobeCalcTests.D(-36.8062, 174.7429);
		static GlobePoint P2 = GlobeCalcTests.D(-36.5, 175.1);

		[Fact]
		public void EveryGeometryWrittenByItsDescriptorLoadsBack()
		{
			Sector sector = new Sector(P1, Distance.NM(3), true);
			sector.HalfWidth = Angle.Deg(25);
			sector.Bearing = Angle.Deg(300);
			DonutSlice slice = new DonutSlice(P1, Distance.NM(1.5), Distance.NM(4), false);
			slice.HalfWidth = Angle.Deg(60);
			slice.Bearing = Angle.Deg(10);
			KiteDart kite = new KiteDart(P1, Angle.Deg(33), Distance.NM(7), true);
			kite.HalfWidth = Angle.Deg(40);
			GlobeLine line = new GlobeLine(P1, P2);
			line.Margin = Distance.NM(0.3);
			IGeometry[] shapes = {new Circle(P1, Distance.NM(2.5), true), sector, slice, kite,
				new Polygon(P1, P2, GlobeCalcTests.D(-37, 175)), line, P2};
			foreach(IGeometry shape in shapes)
			{
				GeometryDescriptor desc = new GeometryDescriptor(shape.Descriptor);
				Assert.False(desc.HasMultiple);
				IGeometry loaded = desc.Create();
				Assert.Equal(shape.GetType(), loaded.GetType());
				// Comparing descriptors instead of fields covers every stored setting at once,
				// including the outside flags, half-widths, bearings and margin set above.
				Assert.Equal(shape.Descriptor, loaded.Descriptor);
			}
		}

		[Fact]
		public void ALineAndAPointReloadToIdenticalValues()
		{
			GlobeLine line = new GlobeLine(P1, P2);
			line.Margin = Distance.NM(0.3);
			GlobeLine loaded = (GlobeLine)new GeometryDescriptor(line.Descriptor).Create();
			Assert.True(loaded.Position.ExactlyEquals(P1));
			Assert.True(loaded.Position2.ExactlyEquals(P2));
			// The margin is compared exactly with 0.3, so the descriptor must carry the double
			// without rounding.
			Assert.Equal(0.3, loaded.Margin.InNM);
			GlobePoint point = (GlobePoint)new GeometryDescriptor(P2.Descriptor).Create();
			Assert.True(point.ExactlyEquals(P2));
		}

		[Fact]
		public void AListOfDescriptorsLoadsEachShape()
		{
			GlobeLine line = new GlobeLine(P1, P2);
			// GeomSep joins two descriptors into one string; HasMultiple is then true, and
			// CreateMulti returns one shape per part, in order.
			string list = line.Descriptor + GeometryDescriptor.GeomSep + new Circle(P2, Distance.NM(2)).Descriptor;
			GeometryDescriptor desc = new GeometryDescriptor(list);
			Assert.True(desc.HasMultiple);
			IGeometry[] shapes = desc.CreateMulti();
			Assert.Equal(2, shapes.Length);
			Assert.True(shapes[0].Position.ExactlyEquals(P1));
			Assert.True(shapes[1].Contains(P2));
		}

		[Fact]
		public void AnUnknownTypeCharacterLoadsNothing()
		{
			// This pins that an unknown type character makes Create throw NullReferenceException,
			// so callers must expect that exception type.
			Assert.Throws<NullReferenceException>(delegate { new GeometryDescriptor("Q+1+2").Create(); });
		}
	}
}
