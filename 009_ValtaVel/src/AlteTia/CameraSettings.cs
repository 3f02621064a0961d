using System.Runtime.Serialization;

namespace AlteTia
{
    /// <summary>
    /// The active camera's settings as CameraService returns them from GetSettings.
    /// </summary>
    [DataContract]
    public class CameraSettings
    {
    }

    /// <summary>
    /// The values the active camera offers, as CameraService returns them from GetAvailableSettings.
    /// </summary>
    [DataContract]
    public class CameraAvailableSettings
    {
    }
}
