using Prism.Mvvm;

namespace GarteLio.Calibration.Models
{
    /// <summary>
    /// View model of the Slab Maker scanner's calibration view (ObtaNor.SlabMaker.SlabMakerScanner).
    /// </summary>
    public class ScannerCalibrationViewModel : BindableBase
    {
    }
}
