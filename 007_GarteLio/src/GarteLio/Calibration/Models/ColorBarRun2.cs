using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using SkiaSharp;

namespace GarteLio.Calibration.Models
{
    /// <summary>
    /// Represents a contiguous horizontal run of nearly identical pixels (one color-bar step).
    /// </summary>
    [DebuggerDisplay("StartX = {StartX}, EndX = {EndX}, SampledColor = {AsSRGB()}")]
    public struct ColorBarRun2
    {
        public float R => 0;

        public float G => 0;

        public float B => 0;

        /// <summary>
        /// Gets a <see cref="Color">Color</see> object representing this color's base color as an sRGB.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Color AsSRGB()
        {
            // DebuggerDisplay calls this whenever the debugger shows a run, so it must stay free
            // of side effects. The sampled colour is linear: each channel through the sRGB curve.
            return Color.FromArgb(Imaging.GammaLUT.LinearToSRGB8(R), Imaging.GammaLUT.LinearToSRGB8(G), Imaging.GammaLUT.LinearToSRGB8(B));
        }

        public bool Empty => false;
    }
}
