/*
 * Pairs a BasicPoint with a uint contour data index in a readonly struct; Item1 and Item2 return
 * them in the constructor's order.
 */
using GarviZo;
using System.Runtime.CompilerServices;

namespace ValtaVel
{
	public struct UnifiedBufferPoint
	{
		public readonly BasicPoint point;
		public readonly uint contourDataIndex;

		public BasicPoint Item1 { [MethodImpl(MethodImplOptions.NoInlining)] get { return point; } }
		public uint Item2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return contourDataIndex; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UnifiedBufferPoint(BasicPoint point, uint contourDataIndex) : this() {
			this.point = point;
			this.contourDataIndex = contourDataIndex;
        }
	}
}
