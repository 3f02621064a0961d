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
            Width = width;
            Height = height;
            Red = new ushort[width * height];
            Green = new ushort[width * height];
            Blue = new ushort[width * height];
        }

        /// <summary>Memory usage in bytes</summary>
        public long MemoryUsageBytes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 3L * Width * Height * sizeof(ushort); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image12 LoadFromTiff(string path)
        {
            using (var stream = new MemoryStream(File.ReadAllBytes(path)))
                return LoadFromTiff(stream);
        }

        /// <summary>
        /// Reads from an in-memory TIFF so no temporary file is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image12 LoadFromTiff(MemoryStream stream)
        {
            // RGB (or grey) TIFFs of 8 or 16 bits a sample, channels interleaved or in separate
            // planes; each sample is brought to 12 bits.
            using (BitMiracle_Tiff tiff = BitMiracle_Tiff.ClientOpen("memory", "r", stream, new TiffStream()))
            {
                int width = tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
                int height = tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
                int bits = tiff.GetField(TiffTag.BITSPERSAMPLE)?[0].ToInt() ?? 8;
                int samples = tiff.GetField(TiffTag.SAMPLESPERPIXEL)?[0].ToInt() ?? 1;
                var image = new Image12(width, height);
                if (tiff.GetField(TiffTag.PLANARCONFIG)?[0].ToInt() == (int)PlanarConfig.SEPARATE)
                {
                    for (int s = 0; s < 3; s++)
                        for (int y = 0; y < height; y++)
                            ReadSample(tiff, image, System.Math.Min(s, samples - 1), y, s, bits);
                    return image;
                }
                var row = new byte[tiff.ScanlineSize()];
                for (int y = 0; y < height; y++)
                {
                    tiff.ReadScanline(row, y);
                    for (int x = 0; x < width; x++)
                    {
                        ushort Sample(int channel)
                        {
                            int index = x * samples + System.Math.Min(channel, samples - 1);
                            return ToTwelveBits(row, index, bits);
                        }
                        image.SetPixel(x, y, Sample(0), Sample(1), Sample(2));
                    }
                }
                return image;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadSample(BitMiracle_Tiff tiff, Image12 image, int s, int yoff, int x)
        {
            ReadSample(tiff, image, s, yoff, x, 16);
        }

        /// <summary>
        /// The index-th sample of a row of 8- or 16-bit samples, in 12 bits.
        /// </summary>
        private static ushort ToTwelveBits(byte[] row, int index, int bitDepth)
        {
            return bitDepth == 16 ? (ushort)(BitConverter.ToUInt16(row, index * 2) >> 4) : (ushort)(row[index] << 4);
        }

        /// <summary>
        /// Unlike LoadSample, it receives the bit depth, so source samples of other depths can be
        /// mapped into this image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadSample(BitMiracle_Tiff tiff, Image12 image, int s, int yoff, int x, int bitDepth)
        {
            // row yoff of the TIFF's sample plane s becomes the image's channel x (0 red, 1 green,
            // 2 blue)
            var row = new byte[tiff.ScanlineSize()];
            tiff.ReadScanline(row, yoff, (short)s);
            ushort[] plane = x == 0 ? image.Red : x == 1 ? image.Green : image.Blue;
            for (int column = 0; column < image.Width; column++)
                plane[yoff * image.Width + column] = ToTwelveBits(row, column, bitDepth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveToTiff(string path)
        {
            // 16-bit RGB, the 12-bit samples scaled up to the 16-bit range.
            using (BitMiracle_Tiff tiff = BitMiracle_Tiff.Open(path, "w"))
            {
                tiff.SetField(TiffTag.IMAGEWIDTH, Width);
                tiff.SetField(TiffTag.IMAGELENGTH, Height);
                tiff.SetField(TiffTag.SAMPLESPERPIXEL, 3);
                tiff.SetField(TiffTag.BITSPERSAMPLE, 16);
                tiff.SetField(TiffTag.PHOTOMETRIC, BitMiracle_Photo.RGB);
                tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                tiff.SetField(TiffTag.COMPRESSION, BitMiracle_Compress.NONE);
                tiff.SetField(TiffTag.ROWSPERSTRIP, Height);
                var row = new byte[Width * 6];
                for (int y = 0; y < Height; y++)
                {
                    for (int x = 0; x < Width; x++)
                    {
                        GetPixel(x, y, out ushort r, out ushort g, out ushort b);
                        BitConverter.GetBytes((ushort)(r << 4)).CopyTo(row, x * 6);
                        BitConverter.GetBytes((ushort)(g << 4)).CopyTo(row, x * 6 + 2);
                        BitConverter.GetBytes((ushort)(b << 4)).CopyTo(row, x * 6 + 4);
                    }
                    tiff.WriteScanline(row, y);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetPixel(int x, int y, out ushort r, out ushort g, out ushort b)
        {
            int i = y * Width + x;
            r = Red[i]; g = Green[i]; b = Blue[i];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPixel(int x, int y, ushort r, ushort g, ushort b)
        {
            int i = y * Width + x;
            Red[i] = r; Green[i] = g; Blue[i] = b;
        }

        /// <summary>
        /// rgb is a caller-supplied array of at least three elements, so repeated calls allocate
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetPixelFloat(int x, int y, float[] rgb)
        {
            // 0..1 for 0..4095
            GetPixel(x, y, out ushort r, out ushort g, out ushort b);
            rgb[0] = r / 4095f;
            rgb[1] = g / 4095f;
            rgb[2] = b / 4095f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPixelFloat(int x, int y, float[] rgb)
        {
            ushort ToSample(float v) => (ushort)System.Math.Round(System.Math.Min(1f, System.Math.Max(0f, v)) * 4095);
            SetPixel(x, y, ToSample(rgb[0]), ToSample(rgb[1]), ToSample(rgb[2]));
        }
    }
}
