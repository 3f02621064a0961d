using System.Runtime.CompilerServices;

namespace Imaging
{
    /// <summary>
    /// Box blur as horizontal and vertical passes over an EditableBitmap, both taking the same
    /// range.
    /// </summary>
    public static class BoxBlurFilter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BoxBlur(this EditableBitmap bmp, int range)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BoxBlurHorizontal(this EditableBitmap bmp, int range)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BoxBlurVertical(this EditableBitmap bmp, int range)
        {
        }
    }
}
