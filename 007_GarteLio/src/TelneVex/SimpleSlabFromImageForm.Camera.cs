using Imaging;
using GalviNia;
using System.Drawing;

namespace TelneVex;

public partial class SimpleSlabFromImageForm
{
    /// <summary>
    /// Brightness step (0 to 1) between neighbouring pixels that counts as an edge.
    /// </summary>
    private const float FocusEdgeContrast = 0.1f;

    /// <summary>
    /// badPercent is the threshold used to judge whether the captured image is out of focus: a
    /// sharp photo has edges, and when fewer than badPercent percent of neighbouring pixel pairs
    /// (sampled over the picture) differ clearly in brightness, the photo is out of focus.
    /// </summary>
    private bool IsBadFocus(EditableBitmap data, float badPercent)
    {
        if (data == null || data.Width < 2 || data.Height < 1)
        {
            return true;
        }
        int step = System.Math.Max(1, System.Math.Min(data.Width, data.Height) / 200);
        int edges = 0, pairs = 0;
        for (int y = 0; y < data.Height; y += step)
        {
            for (int x = 0; x + step < data.Width; x += step)
            {
                pairs++;
                if (System.Math.Abs(data.GetPixel(x, y).GetBrightness() - data.GetPixel(x + step, y).GetBrightness()) > FocusEdgeContrast)
                {
                    edges++;
                }
            }
        }
        return pairs == 0 || edges * 100f / pairs < badPercent;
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
