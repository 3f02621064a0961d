using GarviZo;
using SkiaSharp;
using System.Runtime.CompilerServices;

namespace Imaging
{
    /// <summary>
    /// CPU counterpart to DeltaEMaskGeneratorOpenCL. Both CreateMask overloads take the same
    /// leading image and offset parameters.
    /// </summary>
    public class DeltaEMaskGenerator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BitImage CreateMask(SKBitmap referenceImage, float referenceImageOffset, SKBitmap targetImage, float targetImageOffset, float threshold = 5.0f, bool rejectShadows = true, float shadowSensitivity = 1.0f, bool noSmoothing = false)
        {
            return null;
        }

        /// <summary>
        /// Unlike CreateMask, the blur radius and extraction sensitivity are explicit here, and
        /// there is no noSmoothing switch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BitImage CreateMaskFiltered(SKBitmap referenceImage, float referenceImageOffset, SKBitmap targetImage, float targetImageOffset, float threshold, float extractionSensitivity, int blurRadius = 5, bool rejectShadows = true)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeltaEMaskGenerator()
        {
        }
    }
}
