// Stands in for LabelsUtility.Ghostscript, the outside PDF library (Ghostscript based) that is not served here.
// No Ghostscript is installed: no PDF page can be rendered, so GetPdfPage always throws.
using System;
using System.Drawing;
using System.IO;

namespace LabelsUtility.Ghostscript
{
    public static class Data
    {
        /// <summary>Renders one page of a PDF to a bitmap. Without Ghostscript this always fails.</summary>
        public static Bitmap GetPdfPage(Stream pdf, int pageIndex)
        {
            throw new NotSupportedException("Ghostscript is not available to render PDF pages.");
        }
    }

    /// <summary>A page preview surface: sized for a bitmap, painted with it, and read back.</summary>
    public class PagePreview
    {
        private Bitmap page;

        public double Width { get; set; }

        public double Height { get; set; }

        public void PrepareForBitmap(Size size) { page = new Bitmap(size.Width, size.Height); }

        public void PrepareForBitmap(System.Windows.Size size) { page = new Bitmap((int)size.Width, (int)size.Height); }

        public Bitmap MainBitmap { get { return page; } }

        public void PaintBitmap(Image image)
        {
            using (Graphics g = Graphics.FromImage(page)) { g.DrawImage(image, 0, 0, page.Width, page.Height); }
        }

        public Bitmap BitmapElementGetXImage() { return page; }
    }
}
