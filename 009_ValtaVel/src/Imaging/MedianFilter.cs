using System.Runtime.CompilerServices;

namespace Imaging
{
    public static class MedianFilter
    {
        /// <summary>
        /// amount is a float, so fractional strengths can be passed. The bitmap is changed in
        /// place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Median(this EditableBitmap bmp, float amount)
        {
        }
    }
}
