/*
 * Union overlaying a line, an arc and a start point at offset 4, with isArc choosing the view.
 * BasicRail pairs a bottom and a top.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using GarviZo;

namespace PririRen
{
	[StructLayout(LayoutKind.Explicit)]
	public struct BasicLineOrArc
	{
		[FieldOffset(0)]
		public bool isArc;

		[FieldOffset(4)]
		public BasicPoint start;

		[FieldOffset(28)]
		public BasicPoint end;

		[FieldOffset(4)]
		public BasicLine line;

		[FieldOffset(4)]
		public BasicArc arc;
	}

	public struct BasicRail
	{
		public BasicLineOrArc bottom;

		public BasicLineOrArc top;
	}
}
