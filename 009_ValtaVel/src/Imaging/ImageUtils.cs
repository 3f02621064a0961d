/*
 * Converts between GDI+ bitmaps and WPF bitmap sources. Files are loaded and redrawn into 32-bit
 * ARGB bitmaps. Clones are made by copying locked ARGB pixels into a BitmapSource and
 * round-tripping them through an in-memory PNG. The extension methods turn a Bitmap, or the Bitmap
 * inside an EditableBitmap, into a BitmapSource through a GDI bitmap handle.
 */
#pragma warning disable CA1303
#pragma warning disable CA1822
#pragma warning disable CA2202 // Do not dispose objects multiple times
#pragma warning disable CA1310 // Specify StringComparison for correctness
#pragma warning disable CA1416 // Validate platform compatibility
#pragma warning disable CA2000 // Dispose objects before losing scope
#pragma warning disable CA1508
#pragma warning disable CA1051 // Do not declare visible instance fields
#pragma warning disable CA1309 // Use ordinal stringcomparison
#pragma warning disable CA1826 // Do not use Enumerable methods on indexable collections. Instead use the collection directly
#pragma warning disable CA1845 // Use span-based 'string.Concat'
#pragma warning disable CA2014 // Do not use stackalloc in loops Specialized
#pragma warning disable SA1401 // Fields should be private

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace Imaging
{
    public static class ImageUtils
    {
        /// <summary>
        /// Loads a bitmap image from file. It ensures the image is returned in RGB format and not paletted.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Bitmap CreateARGBBitmap(string filename)
        {
            // Image.FromFile keeps the file open while the image lives, so the pixels are copied
            // out and pic is disposed before returning.
            Image pic = Bitmap.FromFile(filename);
            // Drawing the loaded image onto a new 32bpp ARGB canvas of the same size turns
            // paletted or other pixel formats into plain ARGB.
            var bmp = new Bitmap(pic.Width, pic.Height, PixelFormat.Format32bppArgb);

#pragma warning disable CA1416 // Validate platform compatibility
            using (Graphics gBmp = Graphics.FromImage(bmp))
            {
                gBmp.DrawImage(pic, 0, 0, bmp.Width, bmp.Height);
                gBmp.Dispose();
            }
            pic.Dispose();

            return bmp;
        }

        /// <summary>
        /// Clone a bitmap.
        /// </summary>
        /// <param name="incoming"></param>
        /// <returns></returns>
        public static Bitmap CloneARGB(Bitmap incoming)
        {
            // A null input yields null instead of an exception.
            if (incoming == null)
            {
                return null;
            }

            // This blank image is what the caller gets back if any step in the try block throws a
            // SystemException, because the catch swallows it.
            Bitmap image = new Bitmap(incoming.Width, incoming.Height, PixelFormat.Format32bppArgb);
            image.SetResolution(incoming.HorizontalResolution, incoming.VerticalResolution);
            BitmapData bmpdata = null;
            try
            {
                // Locking as Format32bppArgb lays the bytes out as B, G, R, A, which matches the
                // Bgra32 format given to BitmapSource.Create; the buffer spans Stride times height
                // bytes.
                bmpdata = incoming.LockBits(new Rectangle(0, 0, incoming.Width, incoming.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                BitmapSource imageSource =
                    BitmapSource.Create(
                        incoming.Width,
                        incoming.Height,
                        incoming.HorizontalResolution,
                        incoming.VerticalResolution,
                        System.Windows.Media.PixelFormats.Bgra32,
                        null,
                        bmpdata.Scan0,
                        bmpdata.Stride * image.Height,
                        bmpdata.Stride);
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                using (MemoryStream ms = new MemoryStream())
                {
                    encoder.Frames.Add(BitmapFrame.Create(imageSource));
                    encoder.Save(ms);
                    // The Bitmap gets its own MemoryStream rather than ms, because GDI+ needs the
                    // stream open for the bitmap's lifetime and ms is disposed when the using
                    // block ends.
                    image = new Bitmap(new MemoryStream(ms.ToArray()));
                }
            }
            catch (SystemException)
            {
            }
            finally
            {
                if (bmpdata != null)
                {
                    // Unlocking in finally leaves the source bitmap usable whether or not encoding
                    // succeeded.
                    incoming.UnlockBits(bmpdata);
                }
            }
            return image;
        }

        public static System.Windows.Media.Imaging.BitmapSource ToBitmapSource(this System.Drawing.Bitmap bmp)
        {
            // GetHbitmap creates a GDI handle, so DeleteObject runs in finally to free it even
            // when the conversion throws.
            IntPtr hBmp = bmp.GetHbitmap();
            System.Windows.Media.Imaging.BitmapSource source;
            try
            {
                source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    hBmp,
                    IntPtr.Zero,
                    System.Windows.Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromWidthAndHeight(bmp.Width, bmp.Height));
            }
            finally
            {
                Interop.SafeNativeMethods.DeleteObject(hBmp);
            }

            return source;
        }

        public static System.Windows.Media.Imaging.BitmapSource ToBitmapSource(this EditableBitmap bmp)
        {
            return bmp.Bitmap.ToBitmapSource();
        }
    }
}
