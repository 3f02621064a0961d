using System.Drawing;
using System.Drawing.Imaging;
using ValtaVel;

namespace ValtaVel
{
    /// <summary>
    /// The pixel layouts an image can have, as the slab code names them.
    /// </summary>
    public enum ImagePixelFormat
    {
        Unknown,
        Indexed1BPP,
        Bgr24,
        Bgr32,
        Bgra32
    }
}

namespace Imaging
{
    /// <summary>
    /// The pixel layout of the image under the slab code's names, and the slab it shows.
    /// </summary>
    public partial class EditableBitmap
    {
        /// <summary>
        /// The inventory ID of the slab the image shows.
        /// </summary>
        public string InventoryID { get; set; }

        /// <summary>
        /// The pixel layout of the image.
        /// </summary>
        public ImagePixelFormat ImageSize => ToImagePixelFormat(PixelFormat);

        /// <summary>
        /// The pixel layout the pixels are stored in.
        /// </summary>
        public ImagePixelFormat Storage => ToImagePixelFormat(bitmap.PixelFormat);

        public int BitDepth => Image.GetPixelFormatSize(PixelFormat);

        /// <summary>
        /// Stores the pixels as 24-bit colour.
        /// </summary>
        public void Convert()
        {
            SetPixelFormat(ImagePixelFormat.Bgr24);
        }

        /// <summary>
        /// Stores the pixels in the given layout (an indexed layout is stored as 24-bit colour).
        /// </summary>
        public void SetPixelFormat(ImagePixelFormat format)
        {
            PixelFormat target = format == ImagePixelFormat.Bgra32 ? PixelFormat.Format32bppArgb : format == ImagePixelFormat.Bgr32 ? PixelFormat.Format32bppRgb : PixelFormat.Format24bppRgb;
            if (target == bitmap.PixelFormat)
                return;
            using (EditableBitmap converted = ToFormat(target))
            {
                Release();
                Load(converted.bitmap);
            }
        }

        /// <summary>
        /// The size of a pixel from the image's resolution (dots per inch).
        /// </summary>
        public MillimetersPerPixel DeterminePixelSize()
        {
            return new MillimetersPerPixel(GarviZo.Unit.Units.inchtomm / DpiX, GarviZo.Unit.Units.inchtomm / DpiY);
        }

        private static ImagePixelFormat ToImagePixelFormat(PixelFormat format)
        {
            switch (format)
            {
                case PixelFormat.Format1bppIndexed: return ImagePixelFormat.Indexed1BPP;
                case PixelFormat.Format24bppRgb: return ImagePixelFormat.Bgr24;
                case PixelFormat.Format32bppRgb: return ImagePixelFormat.Bgr32;
                case PixelFormat.Format32bppArgb: return ImagePixelFormat.Bgra32;
                default: return ImagePixelFormat.Unknown;
            }
        }
    }
}
