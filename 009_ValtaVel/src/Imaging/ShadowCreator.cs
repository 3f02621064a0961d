/*
 * Builds a drop shadow for an EditableBitmap. An eraser convolution makes an alpha mask, then a
 * blank bitmap of the same size is filled from the source's scale pixels, with each pixel kept or
 * zeroed by the mask lookup.
 */
#pragma warning disable CA1303
#pragma warning disable CA1822
#pragma warning disable CA2202 // Do not dispose objects multiple times
#pragma warning disable CA1310 // Specify StringComparison for correctness
#pragma warning disable CA1416 // Validate platform compatibility
#pragma warning disable CA2000 // Dispose objects before losing scope
#pragma warning disable CA1508
#pragma warning disable CA1051 // Do not declare visible instance fields

using System;
using System.Collections.Generic;
using System.Drawing;

namespace Imaging
{
    public static class ShadowCreator
    {
        /// <summary>
        /// Creates a shadow from a bitmap image. Only an eraser effect works but it is pretty fast.
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="offset"></param>
        /// <param name="blurAmount"></param>
        /// <param name="opacity"></param>
        /// <returns></returns>
        public static EditableBitmap Create(EditableBitmap bmp, Point offset, int blurAmount, int opacity)
        {
            EditableBitmap alphaMask;
            unsafe
            {
                OpenCL.Net.Wrapper.ConvolutionDefinition convdef = new OpenCL.Net.Wrapper.ConvolutionDefinition(0, 255, 255, OpenCL.Net.Wrapper.ConvolutionOperations.Eraser, 0, 0);
                // The mask comes only from the definition and an empty argument array, so it does
                // not depend on bmp.
                alphaMask = ImageConvolution.Convolve(convdef, new int?[] { });
            }

            var shadow = new EditableBitmap(bmp.Width, bmp.Height);
            // The one Info2D places the mask at (-offset.X, offset.Y), negating X but not Y, and
            // passes half the offset as its second point.
            shadow.ImageConvolution(
                bmp.ScalePixels,
                new List<Arrays.Info2D<ushort>>
                    {
                        new Arrays.Info2D<ushort>(new Point((int)-offset.X, (int)offset.Y), alphaMask.ScalePixels, (new Point((int)(offset.X / 2), (int)(offset.Y / 2))))
                    },
                (p, d) =>
                {
                    // With no entries in d the source value is scaled by opacity as a percentage,
                    // e.g. p = 40000 at opacity 50 gives 20000; otherwise the pixel becomes 0.
                    if (d.Count < 1)
                    {
                        return unchecked((ushort)(p * (opacity / 100.0f)));
                    }

                    return (ushort)0;
                });
            return shadow;
        }
    }
}
