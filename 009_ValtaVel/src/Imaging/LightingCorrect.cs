/*
 * Corrects uneven lighting in an EditableBitmap one calibration-grid cell at a time.
 * CorrectGridLighting maps each cell's four corners through Calibration.Transpose and takes their
 * bounding box. It widens that box with OffsetScope and groups cells whose widened boxes hash
 * alike. It then runs one minimum/maximum convolution job per group in parallel, with
 * Grid.CorrectLargeLighting as the per-pixel step. The jobs share a working image behind a lock,
 * and progress and the outcome go through the status callback.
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
#pragma warning disable IDE0011 // Add braces
#pragma warning disable SA1401 // Fields should be private

using FenreLor;
using ValtaVel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;

namespace Imaging
{
    public class LightingCorrect
    {
        /// <summary>
        /// Holds the bitmap given to the constructor; Image hands back the same reference.
        /// </summary>
        private EditableBitmap _bitmap;

        public EditableBitmap Image
        {
            get { return this._bitmap; }
        }

        public LightingCorrect(EditableBitmap source)
        {
            this._bitmap = source;
        }

        /// <summary>
        /// Bundles the image, the sub-grid of points, the window offset and the black level into
        /// the single input object that ImageConvolution.Convolve receives.
        /// </summary>
        private class LightingConvolutionInput
        {
            public EditableBitmap Image;
            public Grid grid;
            public int Offset;
            public int BlackLevel;
            public LightingConvolutionInput(EditableBitmap image, Grid grid, int offset, int blackLevel)
            {
                this.Image = image;
                this.grid = grid;
                this.Offset = offset;
                this.BlackLevel = blackLevel;
            }
        }

        /// <summary>
        /// Traced with dx = -8, dy = 8 on (10, 20, 30, 40): left 2, top 12, width (40 - 2) + 1 =
        /// 39, height ((60 - 12) - 8) + 1 = 41, so the result spans x 2..41 and y 12..53.
        /// </summary>
        private static Rectangle OffsetScope(Rectangle rect, int dx, int dy)
        {
            int left = rect.X + dx;
            int top = rect.Y - dy;
            int width = (rect.Right - left) + 1;
            return new Rectangle(left, top, width, ((rect.Bottom - top) - dy) + 1);
        }
        #region Static Methods        

        /// <summary>
        /// Builds one local min/max filter job per distinct expanded cell area, runs the jobs in
        /// parallel and writes the last finished image back into the ref image. Exceptions are
        /// collected into a list, not rethrown, and the final status message names the first of
        /// them in place of the success message.
        /// </summary>
        public static void CorrectGridLighting(ref EditableBitmap image, Grid grid, MillimetersPerPixel pixelScale, Calibration.UpdateStatus statusFunc, bool inDistortedSpace, List<Rectangle> scopes = null)
        {
            var StartTime = DateTime.Now;
            var ErrorExceptionList = new List<Exception>();
            var ErrorListLock = new object();

            try
            {
                // The window size is twice the cell size, so RectSize 25 gives 50; the same value
                // is the margin OffsetScope adds.
                var offset = 2 * grid.RectSize;
                var bkVal = Globals.CalibrationSettings.BlackLevel;
                var EditImageLock = new object();
                statusFunc("Finding Needed Convolutions...", false);
                Int32 doneConvolutions = 0;
                var requiredconvolutions = new Dictionary<Int32, Tuple<Int32, List<GridPoint>>>();
                // Each point is taken as corner A of a cell, and the cell is used only when all
                // four corners exist.
                for (int x = 0; x < grid.MaxX - 1; x++)
                {
                    for (int y = 0; y < grid.MaxY - 1; y++)
                    {
                        var point = grid[x, y];
                        if (point != null)
                        {
                            var PointA = grid[point];
                            var PointB = grid[x, point.Y + grid.RectSize];
                            var PointC = grid[point.X + grid.RectSize, point.Y + grid.RectSize];
                            var PointD = grid[point.X + grid.RectSize, y];
                            if (PointA != null && PointB != null && PointC != null && PointD != null)
                            {
                                // The min and max of the four transposed corners give the cell's
                                // bounding box in image coordinates.
                                var calculatedPoint1 = Calibration.Transpose(PointA, grid, pixelScale, inDistortedSpace, true);
                                var calculatedPoint2 = Calibration.Transpose(PointB, grid, pixelScale, inDistortedSpace, true);
                                var calculatedPoint3 = Calibration.Transpose(PointC, grid, pixelScale, inDistortedSpace, true);
                                var calculatedPoint4 = Calibration.Transpose(PointD, grid, pixelScale, inDistortedSpace, true);
                                int minX = Math.Min(Math.Min(Math.Min(calculatedPoint1.X, calculatedPoint2.X), calculatedPoint3.X), calculatedPoint4.X);
                                int maxX = Math.Max(Math.Max(Math.Max(calculatedPoint1.X, calculatedPoint2.X), calculatedPoint3.X), calculatedPoint4.X);
                                int minY = Math.Min(Math.Min(Math.Min(calculatedPoint1.Y, calculatedPoint2.Y), calculatedPoint3.Y), calculatedPoint4.Y);
                                int maxY = Math.Max(Math.Max(Math.Max(calculatedPoint1.Y, calculatedPoint2.Y), calculatedPoint3.Y), calculatedPoint4.Y);
                                var scope = OffsetScope(new Rectangle(minX, minY, maxX - minX, maxY - minY), -offset, offset);
                                // Scopes lying wholly right of, below, left of or above the image
                                // are skipped; partly overlapping scopes are kept.
                                if (scope.X >= image.Width)
                                {
                                    continue;
                                }

                                if (scope.Y >= image.Height)
                                {
                                    continue;
                                }

                                if (scope.Right < 0)
                                {
                                    continue;
                                }

                                if (scope.Bottom < 0)
                                {
                                    continue;
                                }

                                // cIndex is the row-major cell number, e.g. x = 3, y = 5, MaxY =
                                // 10 gives 35; only the first cell of a group stores it.
                                int cIndex = (x * grid.MaxY) + y;
                                // Cells whose scopes share a hash code add their points to one job
                                // instead of starting another.
                                if (requiredconvolutions.TryGetValue(scope.GetHashCode(), out var convolution))
                                {
                                    convolution.Item2.Add(point);
                                }
                                else
                                {
                                    requiredconvolutions.Add(scope.GetHashCode(), new Tuple<int, List<GridPoint>>(cIndex, new List<GridPoint> { point }));
                                }
                            }
                        }
                    }
                }

                statusFunc("Sorting Needed Convolutions...", false);
                var workImage = image;
                // Each job reads workImage as it stands when the job starts, so a later job can
                // build on an image written back by an earlier one.
                Parallel.ForEach(requiredconvolutions, (k) =>
                {
                    var cd = new Dictionary<int, OpenCL.Net.Wrapper.ConvolutionDefinition>();
                    // A minimum pass and a maximum pass are defined, both with offset as their
                    // size arguments.
                    cd.Add(0, new OpenCL.Net.Wrapper.ConvolutionDefinition(-1, offset, offset, OpenCL.Net.Wrapper.ConvolutionOperations.Minimum));
                    cd.Add(1, new OpenCL.Net.Wrapper.ConvolutionDefinition(-1, offset, offset, OpenCL.Net.Wrapper.ConvolutionOperations.Maximum));
                    var input = new LightingConvolutionInput(workImage, new Grid(grid, k.Value.Item2), offset, bkVal);
                    var corrected = new EditableBitmap(input.Image);
                    unsafe
                    {
                        ImageConvolution.Convolve(cd, Grid.CorrectLargeLighting, input, ref corrected);
                    }

                    // The lock only serialises the swap; whichever job finishes last decides the
                    // image returned through the ref parameter.
                    lock (EditImageLock)
                    {
                        workImage = corrected;
                    }

                    Interlocked.Increment(ref doneConvolutions);
                    statusFunc($"Convolved {doneConvolutions} of {requiredconvolutions.Count}...", false);
                });
                image = workImage;
                statusFunc($"Convolved {doneConvolutions} of {requiredconvolutions.Count}...", false);
            }
            catch (Exception exception)
            {
                // Exceptions thrown inside the parallel jobs arrive here wrapped in an
                // AggregateException, so the stored message is the aggregate's.
                lock (ErrorListLock)
                {
                    ErrorExceptionList.Add(exception);
                }
            }

            // Success reports the elapsed seconds to two decimals, e.g. "Lighting Corrected in
            // 3.20s"; otherwise the first stored exception's message is shown.
            statusFunc(ErrorExceptionList.Count == 0 ? $"Lighting Corrected in {(DateTime.Now - StartTime).Duration().TotalSeconds.ToString("N2")}s" : $"Lighting Correction Failed: {ErrorExceptionList[0].Message}", false);
        }
        #endregion
    }
}
