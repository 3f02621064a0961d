using Imaging;
using GalviNia;
using System.Drawing;

namespace TelneVex;

public partial class SimpleSlabFromImageForm
{
    /// <summary>
    /// badPercent is the threshold used to judge whether the captured image is out of focus.
    /// </summary>
    private bool IsBadFocus(EditableBitmap data, float badPercent)
    {
        return true;
    }

    private void TakePhoto()
    {
    }

    private void HandleCapturedImage(Bitmap image, ForcedEXIFData exifData, string extension, ref bool handled)
    {
    }
}
