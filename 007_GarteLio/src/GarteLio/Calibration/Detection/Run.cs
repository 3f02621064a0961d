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

    public bool IsTransition
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Run(float l, int start, int length)
    {
        L = 0;
        Start = 0;
        Length = 0;
    }

    /// <summary>
    /// Combines this run with another run and returns the result as a new Run value.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Run MergeWith(Run other)
    {
        return default(Run);
    }
}
