/*
 * Parses geometry descriptor strings. The first character selects the shape type, the fields after
 * the two-character prefix are split on '+' for indexed parsing, and several descriptors can be
 * joined with ';'.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
	public sealed class GeometryDescriptor
	{
		public const char GeomSep = ';';
		
		private string _Descriptor;
		private string[] _Split;
		
		
		public GeometryDescriptor(string descriptor)
		{
			if (descriptor == null) throw new ArgumentNullException("descriptor");
			_Descriptor = descriptor;
			// Skips the type letter and the separator after it, so "K+True+0" yields the fields
			// "True" and "0". A string shorter than two characters makes Substring throw.
			_Split = _Descriptor.Substring(2).Split('+');
		}
		public string Descriptor
		{
			get {return _Descriptor;}
		}
		public int Count
		{
			get {return _Split.Length;}
		}

		/// <summary>
		/// Builds an empty shape for the type letter and hands it the full descriptor, whose setter
		/// then parses the fields.
		/// </summary>
		public IGeometry Create()
		{
			char typeChar = _Descriptor[0];
			IGeometry geom = null;
			switch(typeChar)
			{
				case 'C':		geom = new Circle(); break;
				case 'D':		geom = new DonutSlice(); break;
				case 'K':		geom = new KiteDart(); break;
				case 'G':		geom = new Polygon(); break;
				case 'P':		geom = new GlobePoint(); break;
				case 'L':		geom = new GlobeLine(); break;
				case 'S':		geom = new Sector(); break;
				default: break;
			}
			geom.Descriptor = _Descriptor;
			return geom;
		}
		public bool HasMultiple
		{
			get { return _Descriptor.IndexOf(GeomSep) != -1; }
		}
		public IGeometry[] CreateMulti()
		{
			// Each ';'-separated part gets its own descriptor and Create call, so the shapes come
			// out in string order.
			string[] split = _Descriptor.Split(GeomSep);
			IGeometry[] geoms = new IGeometry[split.Length];
			for(int i=0; i<split.Length; i++)
			{
				geoms[i] = new GeometryDescriptor(split[i]).Create();
			}
			return geoms;
		}
		/// <summary>
		/// Indices count from the first field after the prefix, and parsing uses the current
		/// culture.
		/// </summary>
		public double GetDouble(int i)
		{
			return Double.Parse(_Split[i]);
		}
		public int GetInt(int i)
		{
			return Int32.Parse(_Split[i]);
		}
		public bool GetBool(int i)
		{
			return Boolean.Parse(_Split[i]);
		}
	}
}
