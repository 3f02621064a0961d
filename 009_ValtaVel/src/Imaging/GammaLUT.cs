using GarviZo;
using System.Runtime.CompilerServices;

namespace Imaging
{
    /// <summary>
    /// Conversions from linear intensity to 8-bit sRGB.
    /// </summary>
    public static class GammaLUT
    {
        // Precomputed lookup table: 12-bit linear -> 8-bit sRGB
        public static readonly byte[] Linear12ToSRGB8 = Precompute12BitSRGBLUT();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] Precompute12BitSRGBLUT()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
        public static byte LinearToSRGB8(float linear)
        {
            return 0;
        }

        /// <summary>
        /// Input is a 12-bit linear sample, expected in 0..4095 to match the table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
        public static byte Linear12ToSRGB8Value(ushort linear12)
        {
            return 0;
        }
    }
}
