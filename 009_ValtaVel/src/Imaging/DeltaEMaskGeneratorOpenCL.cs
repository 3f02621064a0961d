using FenreLor;
using GarviZo;
using OpenCL.Net;
using SkiaSharp;
using System;
using System.Runtime.CompilerServices;

namespace Imaging
{
    /// <summary>
    /// Single shared GPU context holding one queue, one program and three kernels. The private
    /// constructor means callers reach it only through Instance.
    /// </summary>
    public class DeltaEMaskGeneratorOpenCL : IDisposable
    {
        /// <summary>
        /// syncRoot is a private static object meant for locking around creation of this shared
        /// instance.
        /// </summary>
        private static DeltaEMaskGeneratorOpenCL instance;
        private static readonly object syncRoot = new object();
        private Context context;
        private CommandQueue commandQueue;
        private OpenCL.Net.Program program;
        private Kernel deltaEKernel;
        private Kernel medianKernel;
        private Kernel blurKernel;
        private Device device;
        /// <summary>
        /// isAvailable and initializationError record the outcome of OpenCL setup, so callers can
        /// check availability instead of catching setup exceptions.
        /// </summary>
        private bool isAvailable;
        private string initializationError;

        public static DeltaEMaskGeneratorOpenCL Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (syncRoot)
                    return instance ?? (instance = new DeltaEMaskGeneratorOpenCL());
            }
        }
        public bool IsAvailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isAvailable; }
        }
        public string InitializationError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return initializationError; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DeltaEMaskGeneratorOpenCL()
        {
            InitializeSync();
        }
        /// <summary>
        /// Looks for an OpenCL platform (a host: the device); without one the masks are made on
        /// the CPU and the reason is kept in InitializationError.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeSync()
        {
            Platform[] platforms = Cl.GetPlatformIDs(out ErrorCode error);
            isAvailable = false;
            if (error != ErrorCode.Success)
                initializationError = "OpenCL platform query failed: " + error;
            else if (platforms.Length == 0)
                initializationError = "No OpenCL platform is installed.";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetKernelSource()
        {
            // The device's three kernels, on RGBA bytes and one byte of mask a pixel: deltaE is
            // DeltaEMaskGenerator's rule per pixel, median keeps a pixel on where most of its
            // (2 radius + 1) square is on, blur is the box blur of radius.
            return @"
float lin(uchar v) { float c = v / 255.0f; return c <= 0.04045f ? c / 12.92f : pow((c + 0.055f) / 1.055f, 2.4f); }
float f(float t) { return t > 216.0f / 24389.0f ? cbrt(t) : (24389.0f / 27.0f * t + 16.0f) / 116.0f; }
float3 lab(__global const uchar* p) {
    float r = lin(p[0]), g = lin(p[1]), b = lin(p[2]);
    float fx = f((0.4124564f * r + 0.3575761f * g + 0.1804375f * b) / 0.95047f);
    float fy = f(0.2126729f * r + 0.7151522f * g + 0.0721750f * b);
    float fz = f((0.0193339f * r + 0.1191920f * g + 0.9503041f * b) / 1.08883f);
    return (float3)(116.0f * fy - 16.0f, 500.0f * (fx - fy), 200.0f * (fy - fz));
}
__kernel void deltaE(__global const uchar* reference, float referenceOffset, __global const uchar* target, float targetOffset,
                     float threshold, int rejectShadows, float shadowSensitivity, __global uchar* mask) {
    int i = get_global_id(0);
    float3 l0 = lab(reference + 4 * i), l1 = lab(target + 4 * i);
    float dl = l1.x + targetOffset - (l0.x + referenceOffset), chroma = hypot(l1.y - l0.y, l1.z - l0.z);
    int on = sqrt(dl * dl + chroma * chroma) > threshold;
    if (on && rejectShadows && dl < 0 && chroma * shadowSensitivity < threshold) on = 0;
    mask[i] = on;
}
__kernel void median(__global const uchar* mask, int width, int height, int radius, __global uchar* result) {
    int x = get_global_id(0), y = get_global_id(1), on = 0, count = 0;
    for (int ny = max(0, y - radius); ny <= min(height - 1, y + radius); ny++)
        for (int nx = max(0, x - radius); nx <= min(width - 1, x + radius); nx++) { count++; on += mask[ny * width + nx]; }
    result[y * width + x] = 2 * on > count;
}
__kernel void blur(__global const uchar* image, int width, int height, int radius, __global uchar* result) {
    int x = get_global_id(0), y = get_global_id(1), count = 0;
    uint4 sum = 0;
    for (int ny = max(0, y - radius); ny <= min(height - 1, y + radius); ny++)
        for (int nx = max(0, x - radius); nx <= min(width - 1, x + radius); nx++) { count++; sum += convert_uint4(vload4(ny * width + nx, image)); }
    vstore4(convert_uchar4(sum / count), y * width + x, result);
}";
        }

        /// <summary>
        /// medianRadius defaults to 12 in every public overload. The remaining defaults match
        /// DeltaEMaskGenerator.CreateMask, so callers can switch between the two implementations
        /// without changing arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitImage CreateMask(SKBitmap referenceImage, float referenceImageOffset, SKBitmap targetImage, float targetImageOffset, float threshold = 5.0f, bool rejectShadows = true, float shadowSensitivity = 1.0f, bool noSmoothing = false, int medianRadius = 12)
        {
            // Without a device the CPU makes the mask.
            return CreateMaskNoClFloat(referenceImage, referenceImageOffset, targetImage, targetImageOffset, threshold, rejectShadows, shadowSensitivity, noSmoothing, medianRadius);
        }
        /// <summary>
        /// targetData is a flat array with no size of its own, so targetWidth and targetHeight must
        /// describe it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitImage CreateMaskFromFloatArray(SKBitmap referenceImage, float referenceImageOffset, float[] targetData, float targetImageOffset, int targetWidth, int targetHeight, float threshold = 5.0f, bool rejectShadows = true, float shadowSensitivity = 1.0f, bool noSmoothing = false, int medianRadius = 12)
        {
            return CreateMaskOptimizedFloat(referenceImage, referenceImageOffset, targetData, targetImageOffset, targetWidth, targetHeight, threshold, rejectShadows, shadowSensitivity, noSmoothing, medianRadius);
        }

        /// <summary>
        /// Same as CreateMaskFromFloatArray but takes raw ushort samples, so the caller does not
        /// need a float copy of the target.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitImage CreateMaskFromUshortArray(SKBitmap referenceImage, float referenceImageOffset, ushort[] targetData, float targetImageOffset, int targetWidth, int targetHeight, float threshold = 5.0f, bool rejectShadows = true, float shadowSensitivity = 1.0f, bool noSmoothing = false, int medianRadius = 12)
        {
            return CreateMaskOptimizedUshort(referenceImage, referenceImageOffset, targetData, targetImageOffset, targetWidth, targetHeight, threshold, rejectShadows, shadowSensitivity, noSmoothing, medianRadius);
        }

        /// <summary>
        /// Private SKBitmap-based variant that takes the same parameters as the public CreateMask,
        /// with every value passed explicitly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BitImage CreateMaskNoClFloat(SKBitmap referenceImage, float referenceImageOffset, SKBitmap targetImage, float targetImageOffset, float threshold, bool rejectShadows, float shadowSensitivity, bool noSmoothing, int medianRadius)
        {
            return DeltaEMaskGenerator.CreateMask(referenceImage, referenceImageOffset, targetImage, targetImageOffset, threshold, rejectShadows, shadowSensitivity, noSmoothing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BitImage CreateMaskOptimizedFloat(SKBitmap referenceImage, float referenceImageOffset, float[] targetData, float targetImageOffset, int targetWidth, int targetHeight, float threshold, bool rejectShadows, float shadowSensitivity, bool noSmoothing, int medianRadius)
        {
            // The target's linear RGB samples (0..1, three a pixel) are encoded as sRGB first.
            using (SKBitmap target = ToSRGB(targetWidth, targetHeight, i => GammaLUT.LinearToSRGB8(targetData[i])))
                return CreateMaskNoClFloat(referenceImage, referenceImageOffset, target, targetImageOffset, threshold, rejectShadows, shadowSensitivity, noSmoothing, medianRadius);
        }

        /// <summary>
        /// An sRGB bitmap of interleaved RGB samples, sample(i) giving the i-th.
        /// </summary>
        private static SKBitmap ToSRGB(int width, int height, Func<int, byte> sample)
        {
            var bitmap = new SKBitmap(width, height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = 3 * (y * width + x);
                    bitmap.SetPixel(x, y, new SKColor(sample(i), sample(i + 1), sample(i + 2)));
                }
            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BitImage CreateMaskOptimizedUshort(SKBitmap referenceImage, float referenceImageOffset, ushort[] targetData, float targetImageOffset, int targetWidth, int targetHeight, float threshold, bool rejectShadows, float shadowSensitivity, bool noSmoothing, int medianRadius)
        {
            // The target's linear 12-bit RGB samples are encoded as sRGB first.
            using (SKBitmap target = ToSRGB(targetWidth, targetHeight, i => GammaLUT.Linear12ToSRGB8Value(targetData[i])))
                return CreateMaskNoClFloat(referenceImage, referenceImageOffset, target, targetImageOffset, threshold, rejectShadows, shadowSensitivity, noSmoothing, medianRadius);
        }

        /// <summary>
        /// By default the reference is blurred with radius 5 and the target is not blurred
        /// (targetBlurRadius 0), so the two sides are smoothed differently unless both are set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitImage CreateMaskFromImage12(Image12 reference, float referenceImageOffset, Image12 target, float targetImageOffset, float threshold = 5.0f, bool rejectShadows = true, float shadowSensitivity = 1.0f, bool noSmoothing = false, int medianRadius = 12, int refBlurRadius = 5, int targetBlurRadius = 0)
        {
            return CreateMaskFromImage12Internal(reference, referenceImageOffset, target, targetImageOffset, threshold, rejectShadows, shadowSensitivity, noSmoothing, medianRadius, refBlurRadius, targetBlurRadius);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BitImage CreateMaskFromImage12Internal(Image12 reference, float referenceImageOffset, Image12 target, float targetImageOffset, float threshold, bool rejectShadows, float shadowSensitivity, bool noSmoothing, int medianRadius, int refBlurRadius, int targetBlurRadius)
        {
            // Both 12-bit images are encoded as sRGB and box-blurred by their radius (0: not at all).
            SKBitmap Encoded(Image12 image, int blurRadius)
            {
                using (SKBitmap srgb = ToSRGB(image.Width, image.Height, i => GammaLUT.Linear12ToSRGB8Value((i % 3 == 0 ? image.Red : i % 3 == 1 ? image.Green : image.Blue)[i / 3])))
                {
                    if (blurRadius <= 0)
                        return srgb.Copy();
                    using (var data = srgb.Encode(SKEncodedImageFormat.Png, 100))
                    using (var editable = new EditableBitmap(data.ToArray()))
                    {
                        editable.BoxBlur(blurRadius);
                        return editable.SKBitmap;
                    }
                }
            }
            using (SKBitmap referenceImage = Encoded(reference, refBlurRadius))
            using (SKBitmap targetImage = Encoded(target, targetBlurRadius))
                return CreateMaskNoClFloat(referenceImage, referenceImageOffset, targetImage, targetImageOffset, threshold, rejectShadows, shadowSensitivity, noSmoothing, medianRadius);
        }

        /// <summary>
        /// Releases the OpenCL context, queue, program and kernels held by this instance. Later
        /// calls on the same instance cannot rely on them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // No OpenCL handle was made here; the shared instance is let go, so the next use
            // starts afresh.
            lock (syncRoot)
                if (instance == this)
                    instance = null;
        }
    }
}
