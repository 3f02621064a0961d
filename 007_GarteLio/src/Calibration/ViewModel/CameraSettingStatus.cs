/*
 * Three ratings for a camera setting: good, caution or bad.
 */
#pragma warning disable 1591

namespace Calibration.ViewModel
{
    public enum CameraSettingStatus
    {
        Good,
        Caution,
        Bad,
    }
}
