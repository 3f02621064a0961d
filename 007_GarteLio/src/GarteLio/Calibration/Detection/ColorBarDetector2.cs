#nullable disable
using Imaging;
using GarteLio.Calibration.ImageProcessing;
using GarteLio.Calibration.Models;
using System.Runtime.CompilerServices;

namespace GarteLio.Calibration.Detection;

/// <summary>
/// Finds colour-bar runs in a calibration plane of a block-based image and can mark their areas on
/// an exclusion bitmap.
/// </summary>
public class ColorBarDetector2
{
    private readonly BlockBasedImage2 image;
    private readonly CalibrationPlane2 plane;
    private readonly int dotSize;
    /// <summary>
    /// Each tuple holds two integer bounds for one bar.
    /// </summary>
    private (int, int)[] barRanges;
    private bool exclusionsUpdated;
    private bool barRunsValid;
    private EditableBitmap exclusionPaint;

    public bool ExclusionsUpdated
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => true;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private set
        {
        }
    }

    /// <summary>
    /// The dotSize argument is kept so that run and plane checks can be scaled to the reference dot
    /// size.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ColorBarDetector2(BlockBasedImage2 image, CalibrationPlane2 plane, int dotSize)
    {
    }

    public bool BarRunsValid
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => true;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool DetectColorBars()
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool ValidatePlane(CalibrationPlane2 calibrationPlane)
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ProcessRuns(ColorBarRun2[] runs, int index)
    {
    }

    /// <summary>
    /// Marks the detected bar regions on the given bitmap, so later passes can leave those areas
    /// out.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ExcludeFromPaint(EditableBitmap paint)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private ColorBarRun2 CreateRun(int row, int start, int length) => (ColorBarRun2)null;
}
