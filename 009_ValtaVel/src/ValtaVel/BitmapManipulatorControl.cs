using System.Windows.Forms;

namespace ValtaVel
{
    /// <summary>
    /// Control in which a dialog shows the bitmap it works on (the preview of JPGSaverDialog,
    /// ImageEnhancementWithPreviewForm and the calibration lights).
    /// </summary>
    public class BitmapManipulatorControl : UserControl
    {
    }
}
