using ValtaVel;
using System.Runtime.CompilerServices;

namespace Imaging
{
    /// <summary>
    /// Filters applied specifically for building realistic synthetic defect test sets
    /// </summary>
    public static class SyntheticDistortionFilter
    {
        
        /// <summary>
        /// Returns a new distorted bitmap that imitates a two-camera barrel lens, for use in
        /// synthetic test sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EditableBitmap ApplyTwoCameraBarrelDistortion(this EditableBitmap source)
        {
            return null;
        }

        /// <param name="maxVignettingStrength">The maximum color/intensity gain around the left and right edges of the image</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EditableBitmap ApplyLineScannerLighting(
            this EditableBitmap source,
            // vignetting
            float maxVignettingStrength = 0.1f,
            // gradient
            float gradientStrength = 0.15f,
            // lighting banding
            int bandingFrequencyMin = 20,
            int bandingFrequencyMax = 100,
            float bandingStrength = 0.60f, // 1 being the absolute maximum brightness applied, where the min being -1 or "as close to black as possible"
            float distributionAbove = 0.25f
            )
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float TransformValue(float value)
        {
            return 0;
        }
    }
}
