/*
 * Builds a summed-area table of an EditableBitmap's pixel intensities, in which each entry holds
 * the total over the rectangle from (0, 0) to its pixel. From four of these entries it gives the
 * mean grey level of any rectangle. The constructor sizes the table, then fills it either
 * sequentially or, for large images, in two parallel passes. HistogramRect does the lookup; the
 * other overloads and PrecalculatedRectParams only supply the window size and its reciprocal area.
 */
using System.Runtime.CompilerServices;

namespace Imaging
{
    public class SumTableGrayscale
    {
        public uint Height { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; } = 0;

        public uint Width { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; } = 0;

        private double[] sums = null;

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
        private uint GetPosition(uint row, uint column)
        {
            return row * Width + column;
        }

        /// <summary>
        /// Caches a window's size together with 1 / area, so repeated lookups of the same window
        /// multiply instead of divide. Both sides must be nonzero.
        /// </summary>
        public class PrecalculatedRectParams
        {
            public uint width;
            public uint height;
            public double inverseArea;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PrecalculatedRectParams(uint width, uint height)
            {
                this.width = width;
                this.height = height;
                inverseArea = 1.0 / ((double)width * height);
            }
        }

        public double this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sums[index];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sums[index] = value;
            }
        }

        /// <summary>
        /// The mean grey level (0..255) of the rectangle whose top-left pixel is (x, y).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int HistogramRect(uint x, uint y, in PrecalculatedRectParams rectParams)
        {
            // The window must lie inside the table, because nothing is checked. The zero tests
            // keep x - 1 and y - 1 from wrapping around as uint.
            uint right = x + rectParams.width - 1, bottom = y + rectParams.height - 1;
            double sum = sums[GetPosition(bottom, right)]
                - (x == 0 ? 0 : sums[GetPosition(bottom, x - 1)])
                - (y == 0 ? 0 : sums[GetPosition(y - 1, right)])
                + (x == 0 || y == 0 ? 0 : sums[GetPosition(y - 1, x - 1)]);
            // The mean is scaled by 255 and rounded half up: a 2 by 2 window summing to 2.0 gives
            // 0.25 * 2.0 * 255 = 127.5, which is returned as 128.
            return (int)(sum * rectParams.inverseArea * 255 + 0.5);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int HistogramRect(uint x, uint y, uint w, uint h)
        {
            // A new params object is built on every call, so callers that repeat a window size can
            // pass a cached one to the other overload.
            return HistogramRect(x, y, new PrecalculatedRectParams(w, h));
        }

        /// <summary>
        /// The mean grey level of the window; with no height given the window is square.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Histogram(uint x, uint y, uint windowWidth, uint windowHeight = uint.MaxValue)
        {
            // uint.MaxValue marks a height that was not given, so it cannot be asked for as a real
            // height.
            return HistogramRect(x, y, windowWidth, windowHeight == uint.MaxValue ? windowWidth : windowHeight);
        }

        /// <summary>
        /// Rows are independent in the first pass and columns in the second. Parallel.For returns
        /// only after all rows are done, so the column pass always sees finished row sums. Each
        /// column entry adds the already-accumulated entry above it, which is the same recurrence
        /// the sequential fill uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrecalculateParallel(EditableBitmap source, CalvoTia.MultiPercentDone progress)
        {
            // each row's running sums first, then each column adds the rows above it
            System.Threading.Tasks.Parallel.For(0, (int)Height, y =>
            {
                double rowSum = 0;
                for (uint x = 0; x < Width; ++x)
                    sums[GetPosition((uint)y, x)] = (rowSum += source.NPixelIntensity(x, (uint)y));
            });
            // Progress is reported only when a pass ends; the constructor passes null, so nothing
            // is reported then.
            progress?.SetPercentageDone(50);
            System.Threading.Tasks.Parallel.For(0, (int)Width, x =>
            {
                for (uint y = 1; y < Height; ++y)
                    sums[GetPosition(y, (uint)x)] += sums[GetPosition(y - 1, (uint)x)];
            });
            progress?.SetPercentageDone(100);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrecalculateSequential(EditableBitmap source)
        {
            // precalculate first row
            {
                // Row 0 has no row above, so its entries are plain running sums, and index equals
                // x there.
                double rowSum = sums[0] = source.NPixelIntensity(0, 0);
                for (uint index = 1, x = 1; x < Width; ++x, ++index)
                    sums[index] = (rowSum += source.NPixelIntensity(x, 0));
            }

            // & precalculate rest of everything: the row's running sum on the entry above
            for (uint y = 1; y < Height; ++y)
            {
                double rowSum = 0;
                double[] iLook = sums;
                for (uint x = 0; x < Width; ++x)
                {
                    // For intensities 0.2, 0.4 in row 0 and 0.1, 0.3 in row 1, row 0 holds 0.2 and
                    // 0.6, and row 1 holds 0.1 + 0.2 = 0.3 and 0.4 + 0.6 = 1.0.
                    iLook[GetPosition(y, x)] =
                    (
                        (rowSum += source.NPixelIntensity(x, y)) +
                        iLook[GetPosition(y - 1, x)]
                    );
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SumTableGrayscale(EditableBitmap source)
        {
            uint length = source.height * source.width + 1;
            sums = new double[length];
            Width = source.width;
            // Width and Height must be set before either fill, because GetPosition multiplies by
            // Width. 1 << 20 is 1,048,576 pixels, so a 1024 by 1024 image takes the parallel path.
            Height = source.height;

            // large images are summed on several threads
            if (Width * Height >= 1 << 20)
                PrecalculateParallel(source, null);
            else
                PrecalculateSequential(source);
        }
    }
}
