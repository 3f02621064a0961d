using System.Runtime.CompilerServices;

namespace GarteLio.Calibration.Correction;

/// <summary>
/// Builds 12-bit piecewise tables from dense tables or samples, aiming for a given maximum error in
/// digital numbers.
/// </summary>
public static class IntegerLUTBuilder
{
    /// <summary>
    /// Default starting segment count; the builder may raise it up to MaxSegmentCount to meet the
    /// error limit.
    /// </summary>
    public const int DefaultSegmentCount = 64;

    public const int MaxSegmentCount = 256;

    /// <summary>
    /// Largest allowed difference, in output digital numbers, between the piecewise table and the
    /// dense one.
    /// </summary>
    public const int DefaultMaxDnErrorThreshold = 1;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static PiecewiseLUT12 Build(ushort[] denseLUT, int initialSegmentCount = 64, int maxDnError = 1)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static PiecewiseLUT12 BuildFromSamples(float[] inputSamples, float[] outputSamples, int initialSegmentCount = 64, int maxDnError = 1)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static BuildResult BuildWithMetrics(ushort[] denseLUT, int initialSegmentCount = 64, int maxDnError = 1)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int DetermineOptimalSegmentCount(ushort[][] denseLUTs, int initialSegmentCount = 64, int maxDnError = 1)
    {
        return 0;
    }

    /// <summary>
    /// Holds the built table together with its segment count, its maximum and mean error, and
    /// whether the error limit was met.
    /// </summary>
    public sealed class BuildResult
    {
        private PiecewiseLUT12 _lut;

        private int _segmentCount;

        private int _maxDnError;

        private float _meanDnError;

        private bool _thresholdMet;

        public PiecewiseLUT12 LUT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public int SegmentCount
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

        public int MaxDnError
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

        public float MeanDnError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0f;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool ThresholdMet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BuildResult()
        {
        }
    }
}
