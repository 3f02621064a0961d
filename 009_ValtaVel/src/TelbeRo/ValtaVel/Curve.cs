/*
 * Holds one channel's curve as a list of signed 16-bit input/output points, with a check for the
 * full-range identity curve and a text form shifted into the unsigned range.
 */
namespace TelbeRo.ValtaVel;

using System;
using System.Collections.Generic;

public class Curve
{
    private int channelIndex;
    private List<CurvePoint> points;

    public int ChannelIndex
    {
        get => channelIndex;
        set => channelIndex = value;
    }

    public List<CurvePoint> Points
    {
        get => points;
        set => points = value;
    }

    /// <summary>
    /// Returns true only when the first two points are (MinValue, MinValue) and (MaxValue,
    /// MaxValue); later points are ignored, and fewer than two points makes the indexing throw.
    /// </summary>
    public bool IsNullCurve()
    {
        if (points[0].Input != short.MinValue)
        {
            return false;
        }
        if (points[0].Output != short.MinValue)
        {
            return false;
        }
        if (points[1].Input != short.MaxValue)
        {
            return false;
        }
        if (points[1].Output != short.MaxValue)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Adds 32768 to the first and last points, so -32768 prints as 0. The final pair is
    /// 2^ChannelIndex - 1, for example 7 for channel 3.
    /// </summary>
    public override string ToString()
    {
        unchecked
        {
            return $"((0,0),({(this.Points[0].Input + 32768).ToString()},{(this.Points[0].Output + 32768).ToString()}),({(this.Points[this.Points.Count - 1].Input + 32768).ToString()},{(this.Points[this.Points.Count - 1].Output + 32768).ToString()}),({Math.Pow(2.0, (double)channelIndex) - 1.0},{Math.Pow(2.0, (double)channelIndex) - 1.0}))";
        }
    }
}
