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

    /// <summary>
    /// The camera service (a host) takes the photo and hands it back when it is available.
    /// </summary>
    private void TakePhoto()
    {
        if (cameraController == null)
        {
            cameraController = new FENDETOCameraServiceController(System.Windows.Threading.Dispatcher.CurrentDispatcher);
            cameraController.OnPhotoAvailable += Camera_ImageReceived;
        }
        cameraController.TakePhoto(false);
        RefreshStatus();
    }

    /// <summary>
    /// The photo becomes the one a measurement is taken from.
    /// </summary>
    private void HandleCapturedImage(Bitmap image, ForcedEXIFData exifData, string extension, ref bool handled)
    {
        photoBitmap?.Dispose();
        photoBitmap = new EditableBitmap(image);
        handled = true;
        UpdateControls();
    }
}
