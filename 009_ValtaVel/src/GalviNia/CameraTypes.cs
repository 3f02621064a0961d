/*
 * Camera kinds with explicit integer codes; Invalid is zero, the enum default.
 */
namespace GalviNia
{
    public enum CameraTypes
    {
        Invalid = 0,
        Canon   = 1,
        Webcam  = 2,
        PiRaw = 3,
        IPCam = 4,
        Scanner = 5,
        Basler = 6
    }
}
