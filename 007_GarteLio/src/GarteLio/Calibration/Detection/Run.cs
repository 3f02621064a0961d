#nullable enable
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace GarteLio.Calibration.Detection;

/// <summary>
/// A horizontal run of pixels, given by its lightness L, its start column and its length in pixels.
/// </summary>
[DebuggerDisplay("L = {L}, Start = {Start}, Length = {Length}, IsTransition = {IsTransition}")]
public struct Run
{
    public float L;
    public int Start;
    public int Length;

    /// <summary>
    /// A run of one pixel is a transition between two runs rather than a run of its own.
    /// </summary>
    public bool IsTransition
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Length <= 1;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Run(float l, int start, int length)
    {
        L = l;
        Start = start;
        Length = length;
    }
    /// <summary>
    /// Combines this run with another run and returns the result as a new Run value: it spans
    /// both, and its lightness is their length-weighted mean.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Run MergeWith(Run other)
    {
        int start = System.Math.Min(Start, other.Start);
        int end = System.Math.Max(Start + Length, other.Start + other.Length);
        int total = Length + other.Length;
        return new Run(total == 0 ? L : (L * Length + other.L * other.Length) / total, start, end - start);
    }
}
