/*
 * Holds, for each pixel of a bit image, the length of the run of set pixels that starts there and
 * goes right, ending at the first unset pixel or at the end of the row. The constructor fills the
 * table over row ranges in parallel, calling LookForLongEnoughRightEdge for each pixel. Each entry
 * depends only on the image, so the rows need no coordination. Get reads the table by column and
 * row, and the indexer reads it by flat index.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using ValtaVel;

namespace Imaging
{
    public class RLETable
    {
        public int Height { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; } = 0;

        public int Width { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; } = 0;

        /// <summary>
        /// The inverse of GetPosition: with Width 10, index 23 gives row 2, column 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetCartesianPosition(int index, out int row, out int column)
        {
            row = index / Width;
            column = index % Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
        private int GetPosition(int row, int column)
        {
            return row * Width + column;
        }


        /// <summary>
        /// x and y are not checked, so an x past the row's end reads a pixel of the next row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Size Get(int x, int y)
        {
            // only the width of a run is kept
            return new Size(positions[GetPosition(y, x)], 0);
        }

        private int[] positions = null;

        private BitImage source;

        private EditableBitmap colorCoded;

        public int this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return positions[index];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                positions[index] = value;
            }
        }

        public EditableBitmap ColorCoded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return colorCoded;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                colorCoded = value;
            }
        }

        /// <summary>
        /// Stops at minTestArea, at the right edge of the image or at the first pixel where
        /// source.At is false, whichever comes first. curSize.Height is left unchanged, and a
        /// minTestArea of 0 or less gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LookForLongEnoughRightEdge(int x, int y, ref Size curSize, int minTestArea)
        {
            // the run of set pixels from (x, y) to the right, at most minTestArea long
            int width = 0;
            while (width < minTestArea && x + width < Width && source.At(x + width, y))
                ++width;
            curSize.Width = width;
        }
        /// <summary>
        /// Follows the same rule down the column, bounded by Height; only curSize.Height changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LookForLongEnoughBottomEdge(int x, int y, ref Size curSize, int minTestArea)
        {
            // the run of set pixels from (x, y) downwards, at most minTestArea long
            int height = 0;
            while (height < minTestArea && y + height < Height && source.At(x, y + height))
                ++height;
            curSize.Height = height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RLETable(BitImage source)
        {
            positions = new int[source.pixels.Length];
            this.source = source;
            Width = source.width;
            Height = source.rows;

            // The token is registered with ThreadPoolKeepAlive for the duration of the parallel
            // fill and removed after it.
            CancellationTokenSource token = new CancellationTokenSource();
            ThreadPoolKeepAlive.Add(token);

            // Partitioner.Create splits the rows into ranges, so each task handles whole rows.
            // Because the limit is the full width, each run is measured from scratch for every
            // pixel: a row set 1 1 0 1 stores 2, 1, 0, 1.
            Parallel.ForEach(Partitioner.Create(0, source.rows), range =>
            {
                for (int y = range.Item1; y < range.Item2; ++y)
                    for (int x = 0; x < source.width; ++x)
                    {
                        Size position = new Size();
                        LookForLongEnoughRightEdge(x, y, ref position, source.width);
                        LookForLongEnoughBottomEdge(x, y, ref position, Math.Min(position.Width - 2, source.rows - 1));
                        positions[source.IndexesToImg(x, y)] = position.Width;
                    }
            });

            ThreadPoolKeepAlive.Remove(token);
        }
        
    }
}
