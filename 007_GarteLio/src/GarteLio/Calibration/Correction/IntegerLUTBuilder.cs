/*
 * Compresses a 4096-entry 12-bit table into a PiecewiseLUT12 with as few segments as the error
 * limit allows. BuildFromSamples first turns sample pairs into such a dense table.
 * BuildWithMetrics samples the table at evenly spaced knots and measures the largest output-code
 * difference. It doubles the segment count until that difference is within maxDnError or
 * MaxSegmentCount is reached. DetermineOptimalSegmentCount runs this search over several tables
 * and takes the largest count, and BuildResult carries a table with its measured errors.
 */
using System.Runtime.CompilerServices;

namespace GarteLio.Calibration.Correction;

public static class IntegerLUTBuilder
{
    public const int DefaultSegmentCount = 64;

    /// <summary>
    /// Upper bound of the doubling; a table built at this count is returned even if its error is
    /// over the limit.
    /// </summary>
    public const int MaxSegmentCount = 256;

    public const int DefaultMaxDnErrorThreshold = 1;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static PiecewiseLUT12 Build(ushort[] denseLUT, int initialSegmentCount = 64, int maxDnError = 1)
    {
        return BuildWithMetrics(denseLUT, initialSegmentCount, maxDnError).LUT;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static PiecewiseLUT12 BuildFromSamples(float[] inputSamples, float[] outputSamples, int initialSegmentCount = 64, int maxDnError = 1)
    {
        // The samples (linear, 0..1) are joined by straight lines into a dense 12-bit table first.
        float[] curve = EVCurveGenerator.GenerateSimpleLinearCurve(inputSamples, outputSamples, 4096);
        // Each curve value is clamped to 0..1, scaled by 4095 and rounded: 0.5 gives 2047.5, which
        // Math.Round rounds to the even 2048.
        var dense = new ushort[4096];
        for (int i = 0; i < dense.Length; i++)
            dense[i] = (ushort)System.Math.Round(System.Math.Min(1f, System.Math.Max(0f, curve[i])) * 4095);
        return Build(dense, initialSegmentCount, maxDnError);
    }

    /// <summary>
    /// Starts at the initial segment count and doubles it while the table misses the error
    /// limit, up to MaxSegmentCount.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static BuildResult BuildWithMetrics(ushort[] denseLUT, int initialSegmentCount = 64, int maxDnError = 1)
    {
        int segments = initialSegmentCount;
        // initialSegmentCount must be positive, because zero makes PiecewiseLUT12 divide by zero.
        // Starting from 64 with errors above the limit, the counts tried are 64, 128 and 256, and
        // the loop then ends whatever the error.
        while (true)
        {
            var lut = PiecewiseLUT12.FromDenseLUT(denseLUT, segments);
            int error = lut.MeasureMaxError(denseLUT);
            // ThresholdMet is false only when the loop stopped at the cap; the mean error is
            // measured on the table that is returned.
            if (error <= maxDnError || segments >= MaxSegmentCount)
                return new BuildResult { LUT = lut, SegmentCount = segments, MaxDnError = error, MeanDnError = lut.MeasureMeanError(denseLUT), ThresholdMet = error <= maxDnError };
            segments = System.Math.Min(MaxSegmentCount, segments * 2);
        }
    }

    /// <summary>
    /// The segment count that meets the error limit for every table, so that they can share it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int DetermineOptimalSegmentCount(ushort[][] denseLUTs, int initialSegmentCount = 64, int maxDnError = 1)
    {
        int segments = initialSegmentCount;
        // An empty array returns initialSegmentCount, and any table that cannot meet the limit
        // pushes the result to MaxSegmentCount.
        foreach (var denseLUT in denseLUTs)
            segments = System.Math.Max(segments, BuildWithMetrics(denseLUT, initialSegmentCount, maxDnError).SegmentCount);
        return segments;
    }

    /// <summary>
    /// Filled only by BuildWithMetrics; both error values are measured in output codes against the
    /// dense table.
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
                return _lut;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _lut = value;
            }
        }

        public int SegmentCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _segmentCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _segmentCount = value;
            }
        }

        public int MaxDnError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _maxDnError;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _maxDnError = value;
            }
        }

        public float MeanDnError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _meanDnError;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _meanDnError = value;
            }
        }

        public bool ThresholdMet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _thresholdMet;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _thresholdMet = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BuildResult()
        {
        }
    }
}
