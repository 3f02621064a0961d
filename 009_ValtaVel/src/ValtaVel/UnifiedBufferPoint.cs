using GarviZo;
using System.Runtime.CompilerServices;

namespace ValtaVel
{
	/// <summary>
	/// One buffer vertex: a point and the index of the contour data that applies to it.
	/// </summary>
	public struct UnifiedBufferPoint
	{
		public readonly BasicPoint point;
		public readonly uint contourDataIndex;

		public BasicPoint Item1 { [MethodImpl(MethodImplOptions.NoInlining)] get { return default; } }
		public uint Item2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UnifiedBufferPoint(BasicPoint point, uint contourDataIndex) : this() {
        }
	}
}
