using ValtaVel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Imaging
{
    public sealed class ArUcoFiducialTargetDetect : IDisposable
    {
        /// <summary>
        /// Each pair of numbers is an edge between two numbered points that the detector uses;
        /// several edges appear in both directions.
        /// </summary>
        private int[,] edges = {
            { 17, 24}, { 24, 8}, { 8, 7}, { 7, 23},
            { 23, 20}, { 20, 4}, { 4, 5}, { 5, 21},
            { 21, 18}, { 18, 2}, { 2, 1}, { 1, 17},
            { 10, 15}, { 15, 7}, { 7, 8}, { 8, 16},
            { 16, 11}, { 11, 3}, { 3, 4}, { 4, 12},
            { 12, 9}, { 9, 1}, { 1, 2}, { 2, 10} };

        private BitImage original = null;

        private SumTable sum = null;

        /// <summary>
        /// searchWidth and maxHeightWidthRatio bound the candidate search; their units are not
        /// shown here.
        /// </summary>
        private int searchWidth = 10;

        private int maxHeightWidthRatio = 100;

        private bool dispose = false;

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
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<PointF> Search()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<PointF> ScalePoints(List<PointF> res)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<PointF> SearchTestImage()
        {
            return null;
        }

        /// <summary>
        /// The static overloads are one-shot helpers for a single search.
        /// </summary>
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

        /// <summary>
        /// The class is sealed, so Dispose(bool) is private rather than protected virtual.
        /// </summary>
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
