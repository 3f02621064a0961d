using System;
using System.Runtime.CompilerServices;
using GarteLio.Calibration.ImageProcessing;

namespace GarteLio.Calibration.Correction;

/// <summary>
/// Holds one piecewise 12-bit table per image row and colour channel for a plane at a given height,
/// all in one flat knot buffer.
/// </summary>
public sealed class PlaneLightingLUTs12
{
    private readonly float _planeZ;
    private readonly int _height;
    private readonly int _segmentCount;
    private readonly int _knotCount;
    private readonly int _segmentWidth;
    private readonly int _channelStride;
    private readonly int _rowStride;
    private readonly int _lastKnotIndex;
    /// <summary>
    /// Rows are laid out one after another with stride RowStride; within a row, each channel takes
    /// ChannelStride entries.
    /// </summary>
    private readonly ushort[] _knotData;
    public float PlaneZ
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0f;
        }
    }

    public int Height
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
    }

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

    public ushort[] KnotData
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PlaneLightingLUTs12(int height, int segmentCount, float planeZ)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Allocate()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
    private int GetKnotOffset(int row, int channel)
    {
        return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ReadOnlySpan<ushort> GetRowChannelKnots(int row, int channel)
    {
        // Example: if a row holds three channels of 65 knots, then row 2, channel 1 starts at
        // 2*195 + 65 = 455. The row and channel are not bounds-checked here; AsSpan throws when
        // the range falls outside the buffer.
        int num = row * RowStride + channel * ChannelStride;
        // The span is read-only, so callers need SetRowChannelKnots to change knots.
        return _knotData.AsSpan(num, _knotCount);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetRowChannelKnots(int row, int channel, ReadOnlySpan<ushort> knots)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetRowChannelLUT(int row, int channel, PiecewiseLUT12 lut)
    {
    }

    /// <summary>
    /// Both NoInlining and AggressiveInlining are set here, and NoInlining is the one that takes
    /// effect.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
    public int Evaluate(int row, int channel, int input)
    {
        return 0;
    }

    public long MemoryUsageBytes
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0L;
        }
    }

    public int RowStride
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
    }

    public int ChannelStride
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ReadOnlySpan<ushort> GetChannelData(int channel)
    {
        return ReadOnlySpan<ushort>.Empty;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetChannelByteOffset(int channel)
    {
        return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Prepare(int value)
    {
    }
}
