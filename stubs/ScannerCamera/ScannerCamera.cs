// Stands in for the scanner camera SDK, not served here: the scanner controller, the camera registry and the cameras it
// makes, the camera states, the scroll-capture block getter with its image blocks, its platform services and paths.
// No scanner or camera is attached here: a camera reports itself disconnected and a scroll capture delivers no block.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ObtaNor.GarteLio.Calibration.Core;
using ObtaNor.GarteLio.Calibration.Services;

namespace FenteNex
{
    /// <summary>The states a scanner camera reports.</summary>
    public enum CameraStates
    {
        Disconnected,
        Idle,
        ZoomIdle,
        ZoomGray,
        ZoomColor
    }

    /// <summary>The scanner's capture controller. No scanner is attached here.</summary>
    public class Controller
    {
    }

    /// <summary>A scanner camera, bound to the controller or client that reaches it.</summary>
    public class ScannerCamera
    {
        internal ScannerCamera(string cameraType)
        {
            CameraType = cameraType;
        }

        public string CameraType { get; }

        public string Address { get; private set; }

        /// <summary>Binds the camera to its address and to the controller or client that reaches it.</summary>
        public void BindController(string address, object controller)
        {
            Address = address;
        }

        /// <summary>The camera's state: disconnected, always, as no camera is attached here.</summary>
        public Task<CameraStates> GetStateAsync() => Task.FromResult(CameraStates.Disconnected);
    }

    /// <summary>Makes the camera of a scanner camera type ("mv1", "an3", ...).</summary>
    public static class CameraRegistry
    {
        public static ScannerCamera Create(string cameraType, PlatformServices platform = null) => new ScannerCamera(cameraType);
    }
}

namespace ObtaNor.GarteLio.Calibration.Core
{
    /// <summary>One block of scan lines a scroll capture delivers.</summary>
    public class ScannerImageBlock
    {
    }

    /// <summary>Gets the image blocks of a scroll capture from a scanner. No scanner is attached here.</summary>
    public class ScannerBlockGetter
    {
        public ScannerBlockGetter(string cpu, FenteNex.Controller controller, bool scroll)
        {
        }

        /// <summary>Runs a scroll capture, handing each block on as it arrives: none arrives here.</summary>
        public Task ScrollCaptureAsync(int speed, int scanlineLength, Func<ScannerImageBlock, Task> onBlock, CancellationToken token, FenteNex.ScannerCamera camera)
        {
            token.ThrowIfCancellationRequested();
            return Task.CompletedTask;
        }
    }
}

namespace ObtaNor.GarteLio.Calibration.Services
{
    /// <summary>The platform services a camera is made with.</summary>
    public class PlatformServices
    {
    }
}

namespace ObtaNor.GarteLio.Core
{
    /// <summary>Where the scanner client keeps its files.</summary>
    public static class ClientPaths
    {
        /// <summary>The folder for encoded images, under the local application data.</summary>
        public static string TempEncodedDir => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FenteNex", "TempEncoded");
    }
}
