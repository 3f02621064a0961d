/*
 * Represents a 12-bit tone curve as straight segments between evenly spaced knots. The
 * constructors fix the segment count and derive the knot spacing, and CreateIdentity and
 * FromDenseLUT fill the knots. Evaluate looks an input up through the static Interpolate, which
 * PlaneLightingLUTs12 also calls on its own packed knot array. MeasureMaxError and
 * MeasureMeanError compare the curve with a dense table, and IntegerLUTBuilder uses them to pick
 * the segment count.
 */
using System.Runtime.CompilerServices;

namespace GarteLio.Calibration.Correction;

public sealed class PiecewiseLUT12
{
    private readonly int _segmentCount;
    private readonly int _knotCount;
    private readonly int _segmentWidth;
    private readonly int _lastKnotIndex;
    /// <summary>
    /// segmentCount + 1 values in 0..4096; Knots hands out this same array, so writing to it
    /// changes the curve.
    /// </summary>
    private readonly ushort[] _knots;
    public int SegmentCount
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _segmentCount;
        }
    }

    public int KnotCount
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _knotCount;
        }
    }

    public int SegmentWidth
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _segmentWidth;
        }
    }

    public ushort[] Knots
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _knots;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PiecewiseLUT12(int segmentCount)
        : this(segmentCount, new ushort[segmentCount + 1])
    {
    }

    /// <summary>
    /// The knots sit at inputs 0, SegmentWidth, 2 SegmentWidth, ... 4096, so 4096 must be a
    /// multiple of the segment count.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public PiecewiseLUT12(int segmentCount, ushort[] knots)
    {
        _segmentCount = segmentCount;
        _knotCount = segmentCount + 1;
        _segmentWidth = 4096 / segmentCount;
        _lastKnotIndex = _knotCount - 1;
        _knots = knots;
    }

    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
    public ushort Evaluate(ushort input)
    {
        return Interpolate(_knots, 0, _segmentWidth, _lastKnotIndex, input);
    }

    /// <summary>
    /// The straight line between the two knots about the input, rounded and kept in 0..4095;
    /// inputs past 4095 count as 4095. The knots are read from offset on.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static ushort Interpolate(ushort[] knots, int offset, int segmentWidth, int lastKnotIndex, int input)
    {
        if (input > 4095)
            input = 4095;
        else if (input < 0)
            input = 0;
        // With width 64 and knots 100 and 164 around input 130: segment 2, 2 steps into it, (64·2
        // + 32) / 64 = 2, giving 102; adding segmentWidth / 2 rounds to nearest on rising
        // segments.
        int segment = input / segmentWidth;
        // Keeps segment + 1 inside the knots when input / segmentWidth reaches the last knot
        // index.
        if (segment >= lastKnotIndex)
            segment = lastKnotIndex - 1;
        int low = knots[offset + segment], high = knots[offset + segment + 1];
        int value = low + ((high - low) * (input - segment * segmentWidth) + segmentWidth / 2) / segmentWidth;
        return (ushort)(value < 0 ? 0 : value > 4095 ? 4095 : value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static PiecewiseLUT12 CreateIdentity(int segmentCount = 64)
    {
        var lut = new PiecewiseLUT12(segmentCount);
        for (int i = 0; i < lut._knotCount; i++)
            lut._knots[i] = (ushort)(i * lut._segmentWidth);
        return lut;
    }

    /// <summary>
    /// Knots sampled from a dense 4096-entry table; the knot past its end (at 4096) carries on
    /// the table's last step.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static PiecewiseLUT12 FromDenseLUT(ushort[] denseLUT, int segmentCount = 64)
    {
        var lut = new PiecewiseLUT12(segmentCount);
        for (int i = 0; i < lut._knotCount; i++)
        {
            int input = i * lut._segmentWidth;
            // Inputs up to 4095 are read directly from the table, which needs 4096 entries; the
            // knot at 4096 extrapolates, so table ends of 4094 and 4095 give 4096.
            int value = input <= 4095 ? denseLUT[input] : 2 * denseLUT[4095] - denseLUT[4094];
            lut._knots[i] = (ushort)(value < 0 ? 0 : value > 4096 ? 4096 : value);
        }
        return lut;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int MeasureMaxError(ushort[] denseLUT)
    {
        int max = 0;
        // Compares every input 0..4095, so the dense table needs at least 4096 entries.
        for (int i = 0; i < 4096; i++)
            max = System.Math.Max(max, System.Math.Abs(Evaluate((ushort)i) - denseLUT[i]));
        return max;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public float MeasureMeanError(ushort[] denseLUT)
    {
        long sum = 0;
        for (int i = 0; i < 4096; i++)
            sum += System.Math.Abs(Evaluate((ushort)i) - denseLUT[i]);
        // Mean absolute difference over all 4096 inputs, in output codes.
        return sum / 4096f;
    }
}
