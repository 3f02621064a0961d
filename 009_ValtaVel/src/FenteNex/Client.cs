namespace FenteNex
{
    /// <summary>
    /// Client of the scanner camera's web service (GallevanCameraViewModel reaches the camera through it).
    /// </summary>
    public partial class Client
    {
    }

    /// <summary>
    /// One image the camera holds, as the service lists it.
    /// </summary>
    public partial class ImageInfo
    {
    }
}
