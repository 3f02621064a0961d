using System;
using System.Threading.Tasks;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// The client of the network scanner at the scanning resources' address. It answers as a
    /// scanner that is not there (it initializes and disconnects at once, and a synchronization
    /// brings back no scans).
    /// </summary>
    public class ScannerModel
    {
        public static ScannerModel Instance { get; } = new ScannerModel();

        public PendingScanData PendingScanData { get; } = new PendingScanData();

        public Task InitializeAsync() => Task.CompletedTask;

        /// <summary>
        /// Returns the number of scans the scanner handed over (0: none).
        /// </summary>
        public Task<int> SynchronizeAsync(bool reset, int fromIndex) => Task.FromResult(0);

        public Task DisconnectClientAsync() => Task.CompletedTask;
    }

    /// <summary>
    /// The scans waiting for the browser, and the browser requests a synchronization makes: build
    /// the browser again, select the last slab, reset the result window.
    /// </summary>
    public class PendingScanData
    {
        public static event Action RequestInitializeBrowser;
        public static event Action RequestSelectLastSlab;
        public static event Action RequestResetResWindow;

        public static void OnRequestInitializeBrowser() => RequestInitializeBrowser?.Invoke();
        public static void OnRequestSelectLastSlab() => RequestSelectLastSlab?.Invoke();
        public static void OnRequestResetResWindow() => RequestResetResWindow?.Invoke();

        /// <summary>
        /// Lets go of the browser's request handlers.
        /// </summary>
        public void Cleanup()
        {
            RequestInitializeBrowser = null;
            RequestSelectLastSlab = null;
            RequestResetResWindow = null;
        }
    }
}
