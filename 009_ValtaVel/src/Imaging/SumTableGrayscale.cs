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
            return 0;
        }

        /// <summary>
        /// Holds the size of a rectangle together with the reciprocal of its area, so repeated
        /// rectangle queries of the same size can multiply instead of divide.
        /// </summary>
        public class PrecalculatedRectParams
        {
            public uint width;
            public uint height;
            public double inverseArea;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PrecalculatedRectParams(uint width, uint height)
            {
            }
        }

        public double this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int HistogramRect(uint x, uint y, in PrecalculatedRectParams precalculatedRectParams1)
        {
            return 0;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public int HistogramRect(uint x, uint y, uint w, uint h)
        {
            return 0;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Histogram(uint x, uint y, uint windowWidth, uint windowHeight = uint.MaxValue)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrecalculateParallel(EditableBitmap source, CalvoTia.MultiPercentDone progress)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrecalculateSequential(EditableBitmap source)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SumTableGrayscale(EditableBitmap source)
        {
            // The size is computed in uint, so a very large width * height wraps instead of
            // throwing.
            uint length = source.height * source.width + 1;
            sums = new double[length];
            Width = source.width;
            Height = source.height;


            // precalculate first row
            {
                // The first row has nothing above it, so each entry is just the running sum along
                // the row.
                double rowSum = sums[0] = source.NPixelIntensity(0, 0);
                for (uint index = 1, x = 1; x < Width; ++x, ++index)
                    sums[index] = (rowSum += source.NPixelIntensity(x, 0));
            }

            // & precalculate rest of everything
            for (uint y = 1; y < Height; ++y)
            {
                // The first column of each later row adds only the entry above it, because nothing
                // lies to its left.
                double rowSum = sums[GetPosition(y, 0)] = source.NPixelIntensity(0, y) + sums[GetPosition(y - 1, 0)];
                double[] iLook = sums;
                for (uint x = 1; x < Width; ++x)
                {
                    iLook[GetPosition(y, x)] =
                    (
                        source.NPixelIntensity(x, y) +
                        (rowSum += iLook[GetPosition(y - 1, x)])
                    );
                }
            }
        }
    }
}
