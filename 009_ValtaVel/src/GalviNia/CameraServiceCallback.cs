namespace GalviNia
{
    /// <summary>
    /// The controller's CameraService callback. The duplex channel calls back on the controller's
    /// own instance context, so no member of this class is used yet.
    /// </summary>
    public class CameraServiceCallback
    {
    }
}
