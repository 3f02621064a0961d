using System.Runtime.CompilerServices;

namespace GarteLio.Calibration.Correction;

/// <summary>
/// A 12-bit tone curve stored as evenly spaced knots; the knot count, segment width and last knot
/// index are derived from the segment count.
/// </summary>
public sealed class PiecewiseLUT12
{
    private readonly int _segmentCount;
    private readonly int _knotCount;
    private readonly int _segmentWidth;
    private readonly int _lastKnotIndex;
    private readonly ushort[] _knots;
    public int SegmentCount
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
    }

    public int KnotCount
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
    }

    public int SegmentWidth
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
    }

    public ushort[] Knots
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PiecewiseLUT12(int segmentCount)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PiecewiseLUT12(int segmentCount, ushort[] knots)
    {
    }

    /// <summary>
    /// The method carries both NoInlining and AggressiveInlining, and NoInlining is the flag that
    /// is in effect.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
    public ushort Evaluate(ushort input)
    {
        return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static PiecewiseLUT12 CreateIdentity(int segmentCount = 64)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static PiecewiseLUT12 FromDenseLUT(ushort[] denseLUT, int segmentCount = 64)
    {
        return null;
    }

    /// <summary>
    /// Compares this table with a dense 12-bit table and reports the largest difference in digital
    /// numbers.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int MeasureMaxError(ushort[] denseLUT)
    {
        return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public float MeasureMeanError(ushort[] denseLUT)
    {
        return 0f;
    }
}
