using Prism.Mvvm;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows;
using GalviNia;  // NetworkCamera
using ObtaNor.GarteLio.Calibration.Core;        // ScannerImageBlock, ScannerBlockGetter
using ObtaNor.GarteLio.Calibration.Models;
using FenteNex;
using System.Security.Policy;
using Newtonsoft.Json;
using ObtaNor.GarteLio.Core;
using ObtaNor.GarteLio.Calibration.Services;

namespace GallevanFieldHost.ViewModel
{
    internal class CDHostViewModel : BindableBase
    {
        #region Properties

        private string _blockGeneratorStatus;
        private string _controllerStatus;

        /// <summary>
        /// Final encoded bytes produced at Prepare() — CD-only, outside Calibration.
        /// </summary>
        private byte[] _slabFileBytes;

            public byte[] SlabFileBytes
            {
                get => _slabFileBytes;
                private set { _slabFileBytes = value; }
            }

        private string _placeholderFieldKey;

            public string PlaceholderFieldKey
            {
                get => _placeholderFieldKey;
                private set { _placeholderFieldKey = value; }
            }

            public string ControllerStatus
            {
                get => _controllerStatus;
                set => SetProperty(ref _controllerStatus, value);
            }

        #endregion

        #region Scan (CD → enqueue CoreFields)


        private CDHostViewModel()
        {
        }

        public CDHostViewModel(string name)
        {
        }

        /// <summary>
        /// Scroll capture only. Streams CoreFields into the queue via ProcessBlock.
        /// Each CoreField instance is captured & processed (mark/trim) and enqueued separately.
        /// </summary>
        public async Task ScanAsync(NetworkCamera camera, Action<ScannerImageBlock> ProcessBlock, int scanlineLength, string scannerCameraType, int speed, CancellationToken token)
        {
            var scanner = new FenteNex.Controller();
            // A new controller and block getter are built for each scan, so no capture state
            // carries over between calls.
            var getter = new ScannerBlockGetter(camera.CPU, scanner, true);

            var _scannerCamera = FenteNex.CameraRegistry.Create(scannerCameraType); // "mv1"
            _scannerCamera.BindController(camera.id, scanner);

            // The lambda calls ProcessBlock synchronously; each block is handed on before the
            // getter continues.
            await getter.ScrollCaptureAsync(speed, scanlineLength, async block => ProcessBlock(block), token, _scannerCamera);
        }

        #endregion

        #region Prepare (finalize now)

        private async Task<CameraStates> EnsureCameraReadyAsync(FenteNex.Client client)
        {
            await client.ConnectAndRun();

            var plat = new ObtaNor.GarteLio.Calibration.Services.PlatformServices();

            // no connection deps; “sanity” = scanner is reachable + status query looks sane
            var cam = CameraRegistry.Create(client.CameraType, plat); // default "mv1"
            cam.BindController((client.Url.Split(':')[1]).Trim('/'), client); // bind only to TCP/status

            var status = await cam.GetStateAsync();
            // Only the Disconnected state is rejected; every other state counts as ready.
            if (status == CameraStates.Disconnected)
                throw new InvalidOperationException("Camera is not connected or not ready.");

            return status;
        }

        private async Task<byte[]> CaptureFullImageAsync(FenteNex.Client client, string specificImage = null, string placeholderFieldKey = null)
        {
            if (client == null)
                throw new InvalidOperationException("Scanner client is not connected.");

            // Rebind for a fresh session (no USB)

            var plat = new ObtaNor.GarteLio.Calibration.Services.PlatformServices();
            var cam = FenteNex.CameraRegistry.Create(client.CameraType, plat);
            cam.BindController(client.Url, client);  // client should be available; if not, pass it in

            CameraStates status = await EnsureCameraReadyAsync(client);

            if (status == CameraStates.Disconnected)
                throw new InvalidOperationException("Camera is not connected or not ready.");

            var cmd = "CAPTURE-FULL"; string sendData = null;
            // Camera type "an3" (compared without regard to case) uses a catalog command when no
            // image is named and a download command with the name otherwise; all other types use
            // CAPTURE-FULL.
            if (client.CameraType.ToLower() == "an3")
            {
                cmd = specificImage == null ? "CATLOG" : "DNLOD";
                sendData = specificImage;
            }

            string response = await client.SendAndListenCommandsAsync(cmd, sendData);
            var image = JsonConvert.DeserializeObject<FenteNex.FileResponse>(response);

            // If you still want a temp file, write to AppData only. No exposure to Calibration.
            var tempFolder = ClientPaths.TempEncodedDir;
            Directory.CreateDirectory(tempFolder);
   
            // Null is returned before any file transfer when the request or the response path is
            // the literal "NULL" or the path is blank, so callers must handle a null image.
            if (specificImage == "NULL" || image?.Path == "NULL" || string.IsNullOrWhiteSpace(image?.Path))
                return null; // no FULL available (e.g., camera not in full-res mode)

            // The null-forgiving operator only affects nullable analysis and has no effect at run
            // time.
            var filePath = Path.Combine(tempFolder!, "last.png");
            using var ms = new MemoryStream();
            await client.SendFileAsync(image.Path, ms);
            // The temp file is overwritten on every capture; the same bytes are also returned to
            // the caller.
            File.WriteAllBytes(filePath, ms.ToArray());

            return ms.ToArray();
        }
        #endregion

        /// <summary>
        /// The named bytes as JSON (the bytes in base 64).
        /// </summary>
        private static string FormatPayload(byte[] data, string name)
        {
            return JsonConvert.SerializeObject(new { name, data });
        }

    }
}
