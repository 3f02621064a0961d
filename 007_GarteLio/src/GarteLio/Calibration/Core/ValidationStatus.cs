/*
 * Validation states: not started, in progress, valid, two invalid kinds, or failed.
 */
#pragma warning disable 1591

namespace GarteLio.Calibration.Core
{
    public enum ValidationStatus
    {
        NotStarted = 0,
        InProgress,
        Valid,
        InvalidDotPositions,
        InvalidColorBars,
        Failed
    }
}
