using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Imaging
{
    public class SumTable
    {
        public int Height { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; } = 0;

        public int Width { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; } = 0;

        private int[] sums = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CartesianTableLookup(int index, out int row, out int column)
        {
            // Turns a flat index back into a row and column; this needs Width to be non-zero or
            // the division throws.
            row = index / Width;
            column = index % Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
        private int GetPosition(int row, int column)
        {
            return row * Width + column;
        }

        public int this[int index]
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
        /// The count in the square window of that width whose top-left pixel is (x, y).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Count(int x, int y, int windowWidth)
        {
            return Count(x, y, windowWidth, windowWidth);
        }

        /// <summary>
        /// The count in the w by h rectangle whose top-left pixel is (x, y), from the four corners
        /// of the table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Count(int x, int y, int w, int h)
        {
            int right = x + w - 1, bottom = y + h - 1;
            return sums[GetPosition(bottom, right)]
                - (x == 0 ? 0 : sums[GetPosition(bottom, x - 1)])
                - (y == 0 ? 0 : sums[GetPosition(y - 1, right)])
                + (x == 0 || y == 0 ? 0 : sums[GetPosition(y - 1, x - 1)]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SumTable(BitImage source)
        {
            // One extra slot past width * height is allocated beyond the pixel count.
            int length = source.height * source.width + 1;
            sums = new int[length];
            Width = source.width;
            Height = source.height;

            for (int y = 0; y < Height; ++y)
            {
                for (int x = 0; x < Width; ++x)
                {
                    // Standard summed-area recurrence: this pixel plus left plus above minus the
                    // diagonal, which is counted twice. For a 2x2 all-set block the bottom-right
                    // value is 1 + 2 + 2 - 1 = 4.
                    int p = sums[GetPosition(y, x)] =
                        (source[x, y] ? 1 : 0)
                        + (x == 0 ? 0 : sums[GetPosition(y, x - 1)])
                        + (y == 0 ? 0 : sums[GetPosition(y - 1, x)]) - (x == 0 || y == 0 ? 0 : sums[GetPosition(y - 1, x - 1)]);
                    // A running count over (x + 1) * (y + 1) pixels can never be negative or
                    // exceed that area; this assertion only fires in debug builds.
                    Debug.Assert(p >= 0 && p <= (x + 1) * (y + 1), "SumTable out of range at (" + x + ", " + y + "): " + p);
                }
            }
        }

        /// <summary>
        /// Summed-area table of the bit image in which each set pixel counts with its grey level
        /// (0..255) in source, and each clear pixel counts 0.
        /// </summary>
        public SumTable(EditableBitmap source, BitImage bits)
        {
            Width = bits.width;
            Height = bits.height;
            sums = new int[Height * Width + 1];
            for (int y = 0; y < Height; ++y)
            {
                int rowSum = 0;
                for (int x = 0; x < Width; ++x)
                {
                    rowSum += bits[x, y] ? (int)(source.NPixelIntensity((uint)x, (uint)y) * 255 + 0.5) : 0;
                    sums[GetPosition(y, x)] = rowSum + (y == 0 ? 0 : sums[GetPosition(y - 1, x)]);
                }
            }
        }

        /// <summary>
        /// Summed-area table of two rows of single values: row 0 holds values, row 1 otherValues
        /// (as long as values).
        /// </summary>
        public SumTable(List<int> values, List<int> otherValues)
        {
            Width = values.Count;
            Height = 2;
            sums = new int[Height * Width + 1];
            for (int y = 0; y < Height; ++y)
            {
                var row = y == 0 ? values : otherValues;
                int rowSum = 0;
                for (int x = 0; x < Width; ++x)
                {
                    rowSum += row[x];
                    sums[GetPosition(y, x)] = rowSum + (y == 0 ? 0 : sums[GetPosition(y - 1, x)]);
                }
            }
        }

        public int getWidthPixel() => Width;

        public int getHeightPixel() => Height;

        public bool InRange(int x, int y) => x >= 0 && y >= 0 && x < Width && y < Height;

        /// <summary>
        /// The single-pixel values of column x from row top to row bottom, both included, taken
        /// back out of the table.
        /// </summary>
        public List<int> getColResult(int x, int top, int bottom)
        {
            var result = new List<int>(bottom - top + 1);
            for (int y = top; y <= bottom; ++y)
            {
                result.Add(sums[GetPosition(y, x)]
                    - (x == 0 ? 0 : sums[GetPosition(y, x - 1)])
                    - (y == 0 ? 0 : sums[GetPosition(y - 1, x)])
                    + (x == 0 || y == 0 ? 0 : sums[GetPosition(y - 1, x - 1)]));
            }
            return result;
        }
    }
}
