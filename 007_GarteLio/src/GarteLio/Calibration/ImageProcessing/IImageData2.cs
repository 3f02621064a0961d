/*
 * Reads or writes one pixel's linear RGBA through a float pointer, and gives the image's width and
 * height.
 */
using System.Drawing.Imaging;

namespace GarteLio.Calibration.ImageProcessing
{
    public interface IImageData2
    {
        unsafe void GetLinearRGBA(int x, int y, float* rgba);

        unsafe void SetLinearRGBA(int x, int y, float* rgba);
        int Height { get; }

        int Width { get; }
    }
}
