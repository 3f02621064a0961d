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
            var table = new byte[4096];
            for (int i = 0; i < table.Length; i++)
                table[i] = LinearToSRGB8(i / 4095f);
            return table;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
        public static byte LinearToSRGB8(float linear)
        {
            // The sRGB transfer curve: linear near black, a 1/2.4 power above 0.0031308.
            if (linear <= 0)
                return 0;
            if (linear >= 1)
                return 255;
            double srgb = linear <= 0.0031308 ? 12.92 * linear : 1.055 * System.Math.Pow(linear, 1 / 2.4) - 0.055;
            return (byte)System.Math.Round(srgb * 255);
        }

        /// <summary>
        /// Input is a 12-bit linear sample, expected in 0..4095 to match the table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
        public static byte Linear12ToSRGB8Value(ushort linear12)
        {
            return Linear12ToSRGB8[linear12 > 4095 ? 4095 : linear12];
        }
    }
}
