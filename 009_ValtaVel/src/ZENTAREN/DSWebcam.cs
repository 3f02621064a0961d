using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using DirectShowLib;
using ZENTAREN.Capture;

namespace ZENTAREN
{
    /// <summary>
    /// Owns one running DirectShow capture graph with a live preview; dispose it to stop the graph
    /// and free the frame buffer.
    /// </summary>
    public sealed class DSWebcam : IDisposable
    {
        private WebcamGrabber mvarWebcam;

        private EncoderParameters encoderParameters;

        /// <summary>
        /// Friendly names in DirectShow enumeration order; duplicates are possible when two cameras
        /// share a model name.
        /// </summary>
        public static List<string> WebcamList
        {
            get
            {
                List<string> list = new List<string>();
                foreach (Device device in Devices)
                {
                    list.Add(device.Name);
                }
                return list;
            }
        }

        /// <summary>
        /// Each DsDevice is disposed after copying its name and path, so the list holds no COM
        /// references.
        /// </summary>
        public static List<Device> Devices
        {
            get
            {
                List<Device> list = new List<Device>();
                foreach (DsDevice dsDevice in DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice))
                {
                    list.Add(new Device(dsDevice.Name, dsDevice.DevicePath));
                    dsDevice.Dispose();
                }
                return list;
            }
        }

        public void Dispose()
        {
            dispose(true);
        }

        /// <summary>
        /// Safe to call repeatedly: the grabber is nulled after disposal, and failures during
        /// teardown are swallowed.
        /// </summary>
        private void dispose(bool disposing)
        {
            if (disposing)
            {
                if (mvarWebcam == null)
                {
                    return;
                }
                try
                {
                    mvarWebcam.Dispose();
                    mvarWebcam = null;
                }
                catch
                {
                }
            }
        }

        private ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
            {
                if (codec.MimeType == mimeType)
                {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches by name or device path; with duplicate names the first camera in enumeration
        /// order wins. The list index is passed on, which assumes the grabber enumerates devices in
        /// the same order.
        /// </summary>
        private void OpenCamera(string device)
        {
            List<Device> devices = Devices;
            for (int i = 0; i < devices.Count; i++)
            {
                if (devices[i].Name == device || devices[i].DevicePath == device)
                {
                    mvarWebcam = new WebcamGrabber(i);
                    return;
                }
            }
            throw new ArgumentException("Webcam not found: " + device, nameof(device));
        }

        public DSWebcam(string camera, Control preview)
        {
            // Called with false, so this does nothing; the grabber field is still null here.
            dispose(disposing: false);
            OpenCamera(camera);
            mvarWebcam.SetPreviewWindow(preview);
            mvarWebcam.Start();
        }

        public void ShowPropPages(IntPtr parentHandle)
        {
            mvarWebcam.ShowPropertyPages();
        }

        /// <summary>
        /// The grabbed buffer is copied into a managed bitmap before the unmanaged memory is freed,
        /// so the result stays valid afterwards.
        /// </summary>
        public Bitmap TakePhoto()
        {
            IntPtr image = mvarWebcam.GrabFrame();
            Bitmap result = ConvertToBitmap(image, mvarWebcam.Width, mvarWebcam.Height, mvarWebcam.BitsPerPixel);
            Marshal.FreeCoTaskMem(image);
            return result;
        }

        /// <summary>
        /// DirectShow RGB frames are stored bottom-up with each row padded to a multiple of 4
        /// bytes; both branches flip them to top-down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap ConvertToBitmap(IntPtr pointer, int width, int height, int bpp)
        {
            Bitmap result;
            if (bpp == 24)
            {
                // When the width is a multiple of 4, width*3 is already 4-byte aligned, so the
                // buffer can be wrapped directly. Cloning detaches the bitmap from the buffer that
                // the caller frees.
                if (width % 4 == 0)
                {
                    using (Bitmap frame = new Bitmap(width, height, width * 3, PixelFormat.Format24bppRgb, pointer))
                    {
                        result = frame.Clone(new Rectangle(0, 0, width, height), frame.PixelFormat);
                    }
                    result.RotateFlip(RotateFlipType.RotateNoneFlipY);
                }
                else
                {
                    result = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                    BitmapData bitmapdata = result.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, result.PixelFormat);
                    // Padded source row length, e.g. width 641: 1923 bytes rounded up to 1924.
                    int sourceStride = (width * 3 + 3) / 4 * 4;
                    int rowLength = width * 3;
                    int partCount = Environment.ProcessorCount;
                    // Integer division leaves leftover rows, and the last part takes them. With
                    // more cores than rows, rowsPerPart is 0 and only the last part gets any work.
                    int rowsPerPart = height / partCount;
                    List<Tuple<int, int>> collection = new List<Tuple<int, int>>();
                    for (int i = 0; i < partCount; i++)
                    {
                        int first = i * rowsPerPart;
                        int last = (i == partCount - 1) ? height - 1 : first + rowsPerPart - 1;
                        collection.Add(new Tuple<int, int>(first, last));
                    }

                    Parallel.ForEach(collection, range =>
                    {
                        byte[] row = new byte[rowLength];
                        for (int y = range.Item1; y <= range.Item2; y++)
                        {
                            // Source row height-1-y feeds destination row y, so the image is
                            // flipped vertically while the row padding is dropped.
                            Marshal.Copy(IntPtr.Add(pointer, (height - 1 - y) * sourceStride), row, 0, rowLength);
                            Marshal.Copy(row, 0, IntPtr.Add(bitmapdata.Scan0, y * bitmapdata.Stride), rowLength);
                        }
                    });

                    result.UnlockBits(bitmapdata);
                }
            }
            else
            {
                // Any depth other than 24 is treated as 16 bpp RGB555 without row padding; odd
                // widths would need padding here.
                using (Bitmap frame = new Bitmap(width, height, width * 2, PixelFormat.Format16bppRgb555, pointer))
                {
                    result = frame.Clone(new Rectangle(0, 0, width, height), frame.PixelFormat);
                }
                result.RotateFlip(RotateFlipType.RotateNoneFlipY);
            }
            return result;
        }
    }
}
