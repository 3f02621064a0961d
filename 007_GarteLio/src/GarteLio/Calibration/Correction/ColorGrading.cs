/*
 * Holds per-channel tone curves as knot pairs: nPatchInputs[i] gives the input positions and
 * nPatchOutputs[i] the outputs they map to, with rows 0, 1 and 2 for cyan, magenta and yellow. The
 * constructor keeps both arrays by reference and forces each used output curve to end at 1. It
 * then precomputes where every interior knot sits between its neighbours and calls Initialize. The
 * static defaults are three eight-knot curves for the first constructor, while the DTO constructor
 * lays its curves out in nine rows.
 */
using System.Runtime.CompilerServices;
using ValtaVel;
using GarteLio.Calibration.Models.DTO;
using SkiaSharp;

namespace GarteLio.Calibration.Correction;

public class ColorGrading
{
    /// <summary>
    /// Knot inputs per row, kept as the caller's array; a row may be null, and then it gets no
    /// segment ratios.
    /// </summary>
    private readonly float[][] _nPatchInputs;
    /// <summary>
    /// For row i, entry j-1 holds (x[j]-x[j-1])/(x[j+1]-x[j-1]) for interior knot j, so it has two
    /// fewer entries than the row; rows skipped in the constructor stay null.
    /// </summary>
    private readonly float[][] _segmentRatios;
    private readonly float[] _magentaInput;
    private readonly float[] _yellowInput;
    private readonly float[] _cyanInput;
    private readonly float[] _cyanOutput;
    private readonly float[] _magentaOutput;
    private readonly float[] _yellowOutput;
    private readonly float[] _auxInput1;
    private readonly float[] _auxInput2;
    private readonly float[] _auxInput3;
    private readonly float[][] _nPatchOutputs;
    public static readonly float[][] nPatchInputDefault = new float[3][]
    {
        new float[8] { 0f, 0.04069845f, 0.10013442f, 0.18501735f, 0.32036355f, 0.50638837f, 0.81138957f, 1f },
        new float[8] { 0f, 0.043466277f, 0.10515803f, 0.19461784f, 0.33549944f, 0.51950383f, 0.8290058f, 1f },
        new float[8] { 0f, 0.025851274f, 0.055229243f, 0.09810257f, 0.1687389f, 0.260793f, 0.41958407f, 1f }
    };
    /// <summary>
    /// Output rows matching nPatchInputDefault; all three hold the same values:
    /// ColorSpaceConverter.SRGBToLinear of six rising integer codes between the fixed endpoints 0
    /// and 1.
    /// </summary>
    public static readonly float[][] nPatchOutputDefault = new float[3][]
    {
        new float[8] { 0f, ColorSpaceConverter.SRGBToLinear(52u), ColorSpaceConverter.SRGBToLinear(85u), ColorSpaceConverter.SRGBToLinear(122u), ColorSpaceConverter.SRGBToLinear(160u), ColorSpaceConverter.SRGBToLinear(200u), ColorSpaceConverter.SRGBToLinear(243u), 1f },
        new float[8] { 0f, ColorSpaceConverter.SRGBToLinear(52u), ColorSpaceConverter.SRGBToLinear(85u), ColorSpaceConverter.SRGBToLinear(122u), ColorSpaceConverter.SRGBToLinear(160u), ColorSpaceConverter.SRGBToLinear(200u), ColorSpaceConverter.SRGBToLinear(243u), 1f },
        new float[8] { 0f, ColorSpaceConverter.SRGBToLinear(52u), ColorSpaceConverter.SRGBToLinear(85u), ColorSpaceConverter.SRGBToLinear(122u), ColorSpaceConverter.SRGBToLinear(160u), ColorSpaceConverter.SRGBToLinear(200u), ColorSpaceConverter.SRGBToLinear(243u), 1f }
    };
    private float _hueOffset;
    private float _zoneOffset;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ColorGrading(float[][] nPatchInputs, float[][] nPatchOutputs)
    {
        _nPatchInputs = nPatchInputs;
        _nPatchOutputs = nPatchOutputs;
        // Sized by the input array, so nPatchOutputs needs at least as many rows; extra output
        // rows are ignored.
        _segmentRatios = new float[_nPatchInputs.Length][];
        for (int i = 0; i < _nPatchInputs.Length; i++)
        {
            // A row is used only when both its input and output curves exist, which lets the DTO
            // constructor leave rows 3 to 5 null.
            if (_nPatchInputs[i] == null || nPatchOutputs[i] == null)
            {
                continue;
            }
            // A row needs at least two knots, since fewer give a negative array length and the
            // allocation throws.
            _segmentRatios[i] = new float[_nPatchInputs[i].Length - 2];
            for (int j = 1; j < _nPatchInputs[i].Length - 1; j++)
            {
                // With the default cyan row, j = 1 gives (0.0407 - 0) / (0.1001 - 0), about 0.41:
                // the share of the span from knot 0 to knot 2 that lies before knot 1.
                _segmentRatios[i][j - 1] = (_nPatchInputs[i][j] - _nPatchInputs[i][j - 1]) / (_nPatchInputs[i][j + 1] - _nPatchInputs[i][j - 1]);
            }
            // Written into the caller's array, the same one _nPatchOutputs and the colour output
            // fields refer to, so the caller sees the change too.
            nPatchOutputs[i][nPatchOutputs[i].Length - 1] = 1f;
        }
        // Rows 0 to 2 are read without a length check, so both arrays need at least three rows.
        _cyanInput = nPatchInputs[0];
        _magentaInput = nPatchInputs[1];
        _yellowInput = nPatchInputs[2];
        _cyanOutput = nPatchOutputs[0];
        _magentaOutput = nPatchOutputs[1];
        _yellowOutput = nPatchOutputs[2];
        Initialize();
    }

    /// <summary>
    /// Maps the DTO into nine rows: cyan, magenta and yellow in 0 to 2, null in 3 to 5, and red,
    /// green and blue in 6 to 8.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ColorGrading(ColorGradingDto dto)
        : this(new float[9][]
        {
            dto.CyanNPatchInput,
            dto.MagentaNPatchInput,
            dto.YellowNPatchInput,
            null,
            null,
            null,
            dto.RedNPatchInput,
            dto.GreenNPatchInput,
            dto.BlueNPatchInput
        }, new float[9][]
        {
            dto.CyanNPatchOutput,
            dto.MagentaNPatchOutput,
            dto.YellowNPatchOutput,
            null,
            null,
            null,
            dto.RedNPatchOutput,
            dto.GreenNPatchOutput,
            dto.BlueNPatchOutput
        })
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Initialize()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyNPatchMapping(float[] color)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private float[] MapSegment(float[] first, float[] second, float value, float weight)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private float Interpolate(float from, float to, float value, float min, float max)
    {
        return 0f;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyGrading(float[] color, float[] lab)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DebugCurveValues()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyVibranceSaturation(float[] correctedPixel, int vibranceAmount, int saturationAmount)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyVibranceSaturation(float[] correctedPixel, float vibranceMultiplier, float saturationMultiplier)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ApplyVibrance(SKBitmap bitmap, float vibranceAmount)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyVibrance(float[] correctedPixel, float vibranceAmount)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyVibranceSaturation12(ref ushort r, ref ushort g, ref ushort b, int vibranceAmount, int saturationAmount)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplySaturation(float[] color, float[] lab, float[] xyz)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ColorGradingDto GetDto()
    {
        return null;
    }
}
