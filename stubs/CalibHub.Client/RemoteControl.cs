// Stands in for the photo station's remote-control SDK (the stage, the lights and the photo taken with them) and the
// image viewer control (ClassLibrary1) the calibration page and focus wizard call, not served here. There is no stage,
// camera or light here: nothing moves, the lights stay off and no image comes.
using System;

namespace Calibration.Devices.RemoteControl
{
    /// <summary>The station's lights, switched on while a photo is taken.</summary>
    public class LightsManager : IDisposable
    {
        public bool LightsOn => false;

        /// <summary>Switches the lights; false when they could not be switched.</summary>
        public bool SetLights(bool on) => false;

        public void Dispose() { }
    }

    /// <summary>The stage that carries the camera along the scanner's axis, in millimetres.</summary>
    public class StageController : IDisposable
    {
        public double Position => 0;
        public double Speed => 0;
        public double Torque => 0;

        /// <summary>Each move answers false when the stage did not take it.</summary>
        public bool Home() => false;
        public bool MoveBy(double millimetres) => false;
        public bool MoveTo(double millimetres) => false;
        /// <summary>Sets how far a scan runs and how fast; false when the stage did not take it.</summary>
        public bool SetScan(double millimetres, double speed) => false;
        public void EmergencyStop() { }

        public void Dispose() { }
    }

    /// <summary>A photo taken by a camera.</summary>
    public class DesignPhoto
    {
        /// <summary>The image of the photo, when one came.</summary>
        public System.Drawing.Bitmap LoadImage { get; set; }
    }

    public static class Photo
    {
        /// <summary>Takes a photo with the camera under the lights: no image comes here.</summary>
        public static DesignPhoto Take(CalibHub.Client.Cameras.Basler camera, LightsManager lights) => new DesignPhoto();
    }
}

namespace ClassLibrary1
{
    /// <summary>A viewer that shows an image file.</summary>
    public class ImageControl
    {
        public void Show_Image(string path) { }
    }
}
