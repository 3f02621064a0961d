/*
 * Stores one PiecewiseLUT12-shaped curve per row and per colour channel in one flat ushort array,
 * alongside a PlaneZ value that is only stored and returned. Each row holds three channels of
 * KnotCount knots back to back. The constructor fills every curve with the identity, and
 * SetRowChannelKnots or SetRowChannelLUT replace single curves. Evaluate reads a curve through
 * PiecewiseLUT12.Interpolate at that curve's offset. RowStride, ChannelStride, GetChannelData and
 * GetChannelByteOffset expose the layout to code that walks the raw data.
 */
using System;
using System.Runtime.CompilerServices;
using GarteLio.Calibration.ImageProcessing;

namespace GarteLio.Calibration.Correction;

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
    private readonly ushort[] _knotData;
    public float PlaneZ
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _planeZ;
        }
    }

    public int Height
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _height;
        }
    }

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

    public ushort[] KnotData
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _knotData;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PlaneLightingLUTs12(int height, int segmentCount, float planeZ)
    {
        _planeZ = planeZ;
        _height = height;
        _segmentCount = segmentCount;
        _knotCount = segmentCount + 1;
        _segmentWidth = 4096 / segmentCount;
        _lastKnotIndex = _knotCount - 1;
        _channelStride = _knotCount;
        // With 64 segments a channel is 65 knots and a row 195, so row 2, channel 1 starts at
        // 2·195 + 65 = 455.
        _rowStride = 3 * _knotCount;
        // height × 3 × KnotCount entries; for height 1000 at 64 segments that is 195000 entries,
        // the 390000 bytes MemoryUsageBytes reports.
        _knotData = new ushort[height * _rowStride];
        Allocate();
    }

    /// <summary>
    /// Every row and channel starts as the identity: no lighting correction.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Allocate()
    {
        // Built with the same segment count so its knot array has exactly KnotCount entries to
        // copy.
        var identity = PiecewiseLUT12.CreateIdentity(_segmentCount);
        for (int row = 0; row < _height; row++)
            for (int channel = 0; channel < 3; channel++)
                SetRowChannelLUT(row, channel, identity);
    }

    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
    private int GetKnotOffset(int row, int channel)
    {
        // Channel must be 0..2, because channel 3 would land on the next row's channel 0 without
        // any error.
        return row * _rowStride + channel * _channelStride;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ReadOnlySpan<ushort> GetRowChannelKnots(int row, int channel)
    {
        int start = row * RowStride + channel * ChannelStride;
        // A read-only view over the stored knots, not a copy, so later sets show through it.
        return _knotData.AsSpan(start, _knotCount);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetRowChannelKnots(int row, int channel, ReadOnlySpan<ushort> knots)
    {
        // CopyTo throws if knots has more than KnotCount entries; a shorter span leaves the
        // curve's remaining knots as they were.
        knots.CopyTo(_knotData.AsSpan(GetKnotOffset(row, channel), _knotCount));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetRowChannelLUT(int row, int channel, PiecewiseLUT12 lut)
    {
        // lut needs this table's segment count, since only its knot values are copied and they are
        // then read with this table's spacing.
        SetRowChannelKnots(row, channel, lut.Knots);
    }

    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.AggressiveInlining)]
    public int Evaluate(int row, int channel, int input)
    {
        // Same clamping and rounding as PiecewiseLUT12.Evaluate, reading the curve at this row and
        // channel's offset.
        return PiecewiseLUT12.Interpolate(_knotData, GetKnotOffset(row, channel), _segmentWidth, _lastKnotIndex, input);
    }

    public long MemoryUsageBytes
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _knotData.LongLength * sizeof(ushort);
        }
    }

    public int RowStride
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _rowStride;
        }
    }

    public int ChannelStride
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _channelStride;
        }
    }

    /// <summary>
    /// The knot data from the channel's knots in the first row on; the channel's knots of later
    /// rows follow every RowStride entries.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ReadOnlySpan<ushort> GetChannelData(int channel)
    {
        // The span runs to the end of the array, so it also covers the other channels of every
        // row.
        return _knotData.AsSpan(GetKnotOffset(0, channel));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetChannelByteOffset(int channel)
    {
        // Offset in bytes of the channel's first knot: channel × KnotCount × 2.
        return GetKnotOffset(0, channel) * sizeof(ushort);
    }

    /// <summary>
    /// Sets every knot of every row and channel to the value.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Prepare(int value)
    {
        _knotData.AsSpan().Fill((ushort)value);
    }
}
