using System.Runtime.CompilerServices;

namespace Imaging
{
    public static class SaturationFilter
    {
        /// <summary>
        /// amount is an integer strength applied in place to bmp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Desaturate(this EditableBitmap bmp, int amount)
        {
        }
    }
}
