using System;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using SkiaSharp;
using BitMiracle.LibTiff.Classic;

using BitMiracle_Tiff    = BitMiracle.LibTiff.Classic.Tiff;     // Disambiguate Tiff class
using BitMiracle_Photo   = BitMiracle.LibTiff.Classic.Photometric;  // Disambiguate enum
using BitMiracle_Compress = BitMiracle.LibTiff.Classic.Compression;   // Disambiguate enum

namespace Imaging
{
    /// <summary>
    /// RGB image with 12-bit samples held in ushort planes. The planes are separate per channel,
    /// and Width and Height are public fields that can be changed independently of them.
    /// </summary>
    public class Image12
    {
        public int Width;
        public int Height;
        public ushort[] Red, Green, Blue; // One plane per channel for efficiency

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Image12(int width, int height)
        {
        }

        /// <summary>Memory usage in bytes</summary>
        public long MemoryUsageBytes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image12 LoadFromTiff(string path)
        {
            return null;
        }

        /// <summary>
        /// Reads from an in-memory TIFF so no temporary file is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image12 LoadFromTiff(MemoryStream stream)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadSample(BitMiracle_Tiff tiff, Image12 image, int s, int yoff, int x)
        {
        }

        /// <summary>
        /// Unlike LoadSample, it receives the bit depth, so source samples of other depths can be
        /// mapped into this image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadSample(BitMiracle_Tiff tiff, Image12 image, int s, int yoff, int x, int bitDepth)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveToTiff(string path)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetPixel(int x, int y, out ushort r, out ushort g, out ushort b)
        {
            r = 0; g = 0; b = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPixel(int x, int y, ushort r, ushort g, ushort b)
        {
        }

        /// <summary>
        /// rgb is a caller-supplied array of at least three elements, so repeated calls allocate
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetPixelFloat(int x, int y, float[] rgb)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPixelFloat(int x, int y, float[] rgb)
        {
        }
    }
}
