using Imaging;

namespace GarteLio.EngineModels
{
    /// <summary>
    /// Progress of an image correction: percent done, the raw image being corrected and a status line.
    /// </summary>
    public delegate void UpdateStatusHandler(int progress, EditableBitmap image, string message);
}
