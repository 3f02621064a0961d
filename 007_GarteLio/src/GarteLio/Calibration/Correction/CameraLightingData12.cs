/*
 * Holds per-row lighting correction parameters for a top and a bottom plane at two depths and
 * blends them by depth. ComputeTz turns a depth into a fixed-point weight between 0 and TzScale,
 * and Evaluate applies each plane's gain-and-offset parameters to a 16-bit input and mixes the two
 * results by that weight. Both planes must share height and segment count, so the size properties
 * read only the top plane.
 */
using System;
using System.Runtime.CompilerServices;

namespace GarteLio.Calibration.Correction
{
    /// <summary>
    /// Stores LUTs for both geometric planes (top/bottom glass).
    /// Memory footprint per plane:
    ///     (height × segments × 3 channels × 2 params × 2 bytes)
    /// </summary>
    public sealed class CameraLightingData12
    {
        private readonly PlaneLightingLUTs12 _topPlane;
        private readonly PlaneLightingLUTs12 _bottomPlane;

        /// <summary>
        /// Fixed-point one for tZ; 16384 fits in a short, so the full bottom-plane weight can be
        /// returned by ComputeTz.
        /// </summary>
        public const int TzScale = 16384;

        public PlaneLightingLUTs12 TopPlane
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _topPlane; }
        }

        public PlaneLightingLUTs12 BottomPlane
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bottomPlane; }
        }

        public int SegmentCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _topPlane.SegmentCount; }
        }

        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _topPlane.Height; }
        }

        public float TopPlaneZ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _topPlane.PlaneZ; }
        }

        public float BottomPlaneZ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bottomPlane.PlaneZ; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CameraLightingData12(int height, int segmentCount, float topPlaneZ, float bottomPlaneZ)
        {
            // Only height is checked here; segmentCount is passed on to both planes as given.
            if (height <= 0)
                throw new ArgumentOutOfRangeException("height");

            _topPlane = new PlaneLightingLUTs12(height, segmentCount, topPlaneZ);
            _bottomPlane = new PlaneLightingLUTs12(height, segmentCount, bottomPlaneZ);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CameraLightingData12(PlaneLightingLUTs12 topPlane, PlaneLightingLUTs12 bottomPlane)
        {
            if (topPlane == null)
                throw new ArgumentNullException("topPlane");

            if (bottomPlane == null)
                throw new ArgumentNullException("bottomPlane");

            if (topPlane.Height != bottomPlane.Height)
                throw new ArgumentException("Top and bottom plane heights must match.");

            if (topPlane.SegmentCount != bottomPlane.SegmentCount)
                throw new ArgumentException("Top and bottom plane segment counts must match.");

            _topPlane = topPlane;
            _bottomPlane = bottomPlane;
        }

        /// <summary>
        /// Compute per-frame interpolation weight toward the bottom plane.
        /// T_z = 0  → top plane
        /// T_z = TzScale → bottom plane
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
        public short ComputeTz(float z)
        {
            float planeDelta = BottomPlaneZ - TopPlaneZ;

            // Guard against division-by-zero if planes coincide.
            if (Math.Abs(planeDelta) < 1e-6f)
                return 0;

            // Depth is normalized between the two planes and clamped, so depths beyond either
            // plane use that plane alone. Example: top 0, bottom 10 and z 2.5 give t 0.25 and tZ
            // 4096.
            float t = (z - TopPlaneZ) / planeDelta;
            t = Math.Min(1f, Math.Max(0f, t));
            return (short)(t * TzScale);
        }

        /// <summary>
        /// Evaluate the lighting transform for one (row, channel, input) sample,
        /// blending between top and bottom planes using tZ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
        public ushort Evaluate(int row, int channel, ushort input, short tZ)
        {
            var top = _topPlane.GetParameters(row, channel);
            var bottom = _bottomPlane.GetParameters(row, channel);

            // Each plane applies a fixed-point gain A, shifted right by FixedPointShift, and then
            // adds the offset B.
            int diTop =
                (int)((top.A * input) >> PlaneLightingLUTs12.FixedPointShift)
                + top.B;

            int diBottom =
                (int)((bottom.A * input) >> PlaneLightingLUTs12.FixedPointShift)
                + bottom.B;

            // The top result is weighted by TzScale − tZ and the bottom by tZ, and TzScale / 2 is
            // added before dividing to round. Example: diTop 1000, diBottom 2000 and tZ 4096 give
            // (12288000 + 8192000 + 8192) / 16384 = 1250.
            int blended =
                ((diTop * (TzScale - tZ) +
                  diBottom * tZ) + (TzScale / 2)) / TzScale;

            // Clamps to the 16-bit range, since offsets or blending can push the result outside
            // it.
            if (blended < 0) return 0;
            if (blended > ushort.MaxValue) return ushort.MaxValue;
            return (ushort)blended;
        }

        /// <summary>
        /// Convenience: evaluate across R/G/B using a shared tZ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
        public void EvaluateRGBInPlace(int row, ref ushort r, ref ushort g, ref ushort b, short tZ)
        {
            // Channels 0, 1 and 2 are R, G and B; the same row and tZ apply to all three.
            r = Evaluate(row, 0, r, tZ);
            g = Evaluate(row, 1, g, tZ);
            b = Evaluate(row, 2, b, tZ);
        }

        public long MemoryUsageBytes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Counts both planes, each reporting its own table size.
                return _topPlane.MemoryUsageBytes + _bottomPlane.MemoryUsageBytes;
            }
        }
    }
}
