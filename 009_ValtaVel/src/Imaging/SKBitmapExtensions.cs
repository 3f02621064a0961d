using SkiaSharp;

namespace Imaging
{
    public static class SKBitmapExtensions
    {
        /// <summary>
        /// A new bitmap holding a copy of the given area.
        /// </summary>
        public static SKBitmap Crop(this SKBitmap source, SKRectI area)
        {
            SKBitmap cropped = new SKBitmap(area.Width, area.Height, source.ColorType, source.AlphaType);
            using (SKCanvas canvas = new SKCanvas(cropped))
            {
                canvas.DrawBitmap(source, area, new SKRect(0, 0, area.Width, area.Height));
            }
            return cropped;
        }
    }
}
