/*
 * Finds roughly square blobs of unset pixels in a bit image and returns the centre of each blob's
 * bounding box. A blob is kept only if a ring of its box holds few set pixels and the area inside
 * the ring holds at least one. The points are in pixels, or scaled per axis when a pixel scale is
 * given. Search relies on the image and the sum table, so it must run before Dispose, which drops
 * both; the static overloads create a detector, search once and dispose it.
 */
using ValtaVel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Imaging
{
    public sealed class ArUcoFiducialTargetDetect : IDisposable
    {
        private int[,] edges = {
            { 17, 24}, { 24, 8}, { 8, 7}, { 7, 23},
            { 23, 20}, { 20, 4}, { 4, 5}, { 5, 21},
            { 21, 18}, { 18, 2}, { 2, 1}, { 1, 17},
            { 10, 15}, { 15, 7}, { 7, 8}, { 8, 16},
            { 16, 11}, { 11, 3}, { 3, 4}, { 4, 12},
            { 12, 9}, { 9, 1}, { 1, 2}, { 2, 10} };

        private BitImage original = null;

        /// <summary>
        /// Counts set pixels over rectangles; it must describe the same image as original, because
        /// boxes found in the image's coordinates are looked up in it directly.
        /// </summary>
        private SumTable sum = null;

        private int searchWidth = 10;

        /// <summary>
        /// Largest allowed difference between the sides, as a percentage of the shorter side: with
        /// 100, a 10 by 20 box passes and a 10 by 21 box fails.
        /// </summary>
        private int maxHeightWidthRatio = 100;

        private bool dispose = false;

        private MillimetersPerPixel pixelScale;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArUcoFiducialTargetDetect(EditableBitmap source, MillimetersPerPixel pixelScaleEstimate = null)
            : this(new BitImage(source), null, pixelScaleEstimate)
        {
        }
        /// <summary>
        /// Without a sum table one is made from the bit image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArUcoFiducialTargetDetect(BitImage source, SumTable sumTable, MillimetersPerPixel pixelScaleEstimate = null)
        {
            original = source;
            sum = sumTable ?? new SumTable(source);
            pixelScale = pixelScaleEstimate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<PointF> Search()
        {
            return ScalePoints(SearchTestImage());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<PointF> ScalePoints(List<PointF> res)
        {
            // with a pixel scale estimate the centres are given in millimetres
            if (pixelScale == null || pixelScale.IsZero)
                return res;
            // Each axis has its own factor: x 29.5 at 0.1 mm per pixel becomes 2.95.
            return res.ConvertAll(p => new PointF((float)(p.X * pixelScale.MillimetersPerPixelX), (float)(p.Y * pixelScale.MillimetersPerPixelY)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<PointF> SearchTestImage()
        {
            // A marker is a dark area at least searchWidth pixels across whose sides differ by
            // no more than maxHeightWidthRatio percent, with a dark border all round (at most a
            // tenth of its outer ring light) and light cells inside; its centre is its box's.
            var res = new List<PointF>();
            int width = original.width, height = original.height;
            // Shared by every start, so each unset pixel is filled once and a blob is handled only
            // from its first pixel in row-major order.
            var seen = new bool[width * height];
            var queue = new Queue<int>();
            for (int start = 0; start < seen.Length; ++start)
            {
                if (seen[start] || original.pixels[start])
                    continue;
                int left = width, top = height, right = -1, bottom = -1;
                seen[start] = true;
                queue.Enqueue(start);
                while (queue.Count > 0)
                {
                    int i = queue.Dequeue(), x = i % width, y = i / width;
                    left = Math.Min(left, x); right = Math.Max(right, x);
                    top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    // Neighbours are four-connected. A neighbour off the image becomes -1, which
                    // also stops the last pixel of a row from reaching the first pixel of the next
                    // row.
                    foreach (int n in new[] { x > 0 ? i - 1 : -1, x < width - 1 ? i + 1 : -1, y > 0 ? i - width : -1, y < height - 1 ? i + width : -1 })
                        if (n >= 0 && !seen[n] && !original.pixels[n])
                        {
                            seen[n] = true;
                            queue.Enqueue(n);
                        }
                }
                int w = right - left + 1, h = bottom - top + 1;
                // Boxes that are too small or too far from square are dropped, but their pixels
                // stay marked as seen.
                if (Math.Min(w, h) < searchWidth || (Math.Max(w, h) - Math.Min(w, h)) * 100 > Math.Min(w, h) * maxHeightWidthRatio)
                    continue;
                // The ring is an eighth of the shorter side, and at least 1. A 40 by 40 box gives
                // band 5, an inner 30 by 30 and a ring of 700 pixels, which may hold at most 70
                // set pixels. Because the shorter side is at least searchWidth, the inner
                // rectangle keeps a positive size.
                int band = Math.Max(1, Math.Min(w, h) / 8);
                int ring = sum.Count(left, top, w, h) - sum.Count(left + band, top + band, w - 2 * band, h - 2 * band);
                int ringArea = w * h - (w - 2 * band) * (h - 2 * band);
                if (ring * 10 > ringArea || sum.Count(left + band, top + band, w - 2 * band, h - 2 * band) == 0)
                    continue;
                // This is the midpoint of the box, not of the filled pixels: left 10 and width 40
                // give x 29.5.
                res.Add(new PointF(left + (w - 1) / 2f, top + (h - 1) / 2f));
            }
            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PointF> Search(EditableBitmap source, MillimetersPerPixel pixelScaleEstimate = null)
        {
            using (var detect = new ArUcoFiducialTargetDetect(source, pixelScaleEstimate))
                return detect.Search();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PointF> Search(BitImage source, SumTable sumTable, MillimetersPerPixel pixelScaleEstimate = null)
        {
            using (var detect = new ArUcoFiducialTargetDetect(source, sumTable, pixelScaleEstimate))
                return detect.Search();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
        }
        public bool Disposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return dispose;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(bool disposing)
        {
            if (!dispose && disposing)
            {
                original = null;
                sum = null;
            }
            dispose = true;
        }
    }
}
