namespace GalviNia
{
    /// <summary>
    /// The controller's CameraService callback. The duplex channel calls back on the controller's
    /// own instance context, so this class has no members.
    /// </summary>
    public class CameraServiceCallback
    {
    }
}
