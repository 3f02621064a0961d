/*
 * The results pages; None, at zero, stands for no page.
 */
#pragma warning disable 1591

namespace Calibration.ViewModel
{
    public enum ResultsPages
    {
        None = 0,
        Results,
        Lighting,
        Distortion,
    }
}
