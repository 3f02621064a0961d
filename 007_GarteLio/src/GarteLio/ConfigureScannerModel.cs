/*
 * Builds the view model for a scanner configuration screen, with one constructor per use. The
 * Bluetooth constructor programs the scanner and hooks two events that both write ScanToConnect:
 * each scanned photo is copied into a private cache and then republished as a frozen WPF image,
 * and a connection change shows a "connected" image or clears it, so whichever event fires last
 * decides what is shown. The preferences constructor only stores the scanner and a file path,
 * which SaveCountryAndSuffixSettings later writes to. Dispose ends the Bluetooth service whenever
 * a scanner was given.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Imaging;
using ZENTAREN;
using NWDState;
using NWDState.Bluetooth;
using Prism.Mvvm;

namespace GarteLio;

public class ConfigureScannerModel : BindableBase, IDisposable
{
    private ICommand _printConfigureSheetCommand;
    private bool _isBluetoothLiveMode;
    private BluetoothScanner _scanner;
    private BitmapSource _scanToConnect;
    private EditableBitmap _cachedEditableImage;
    private bool _isBatchDisconnectedMode;

    public ICommand PrintConfigureSheetCommand
    {
        get => _printConfigureSheetCommand;
        set => SetProperty(ref _printConfigureSheetCommand, value);
    }

    public bool IsBluetoothLiveMode
    {
        get => _isBluetoothLiveMode;
        set => SetProperty(ref _isBluetoothLiveMode, value);
    }

    public bool IsBatchDisconnectedMode
    {
        get => _isBatchDisconnectedMode;
        set => SetProperty(ref _isBatchDisconnectedMode, value);
    }

    public ConfigureScannerModel()
    {
    }

    public ConfigureScannerModel(BluetoothScanner scanner)
    {
        //Bluetooth
        _scanner = scanner;
        // The digitizer setup is assigned before any handler is attached or the first photo is
        // requested.
        _scanner.Digitizer = QueryDigitizerSetup.BlueToothProgramDigitizerSetup;
        // Caching must come first, because DrawCachedEditableImage reads only the cache and does
        // nothing while it is empty.
        _scanner.ScannedPhoto += (sender, bitmap) =>
        {
            CacheEditableBitmap(bitmap);
            DrawCachedEditableImage();
        };
        // Connected shows the resource image, and any other status sets ScanToConnect to null; a
        // later photo replaces either value.
        _scanner.ConnectionStatusChanged += (sender, connectionStatus) =>
            ScanToConnect = connectionStatus == ConnectionStatus.Connected ? ReferenceResource.DigitizerConnected : null;

        _scanner.ScanPhotoRequest(true);
    }

    /// <summary>
    /// The preferences' scanner model: it keeps the scanner (which may be none) and the file its
    /// prefix and suffix keys are saved to; the scanner is not programmed here.
    /// </summary>
    public ConfigureScannerModel(BluetoothScanner scanner, string configurationFile)
    {
        _scanner = scanner;
        _configurationFile = configurationFile;
    }

    private string _configurationFile;
    private GarteLio.GallevanDatabase.MachineConfig _machine;

    /// <summary>
    /// The machine the scanner is configured for (the one chosen in the preferences).
    /// </summary>
    public GarteLio.GallevanDatabase.MachineConfig Machine
    {
        get => _machine;
        private set => SetProperty(ref _machine, value);
    }

    public void UpdateConfigurationOnMachineSelected(GarteLio.GallevanDatabase.MachineConfig machine)
    {
        Machine = machine;
    }

    /// <summary>
    /// Saves the keys the scanner sends before and after each barcode, one a line, in the
    /// configuration file.
    /// </summary>
    public void SaveCountryAndSuffixSettings(System.Windows.Forms.Keys prefix, System.Windows.Forms.Keys suffix)
    {
        // Only the two-argument constructor sets _configurationFile. The file is created or
        // overwritten with exactly two lines, for example prefix Keys.F2 and suffix Keys.Enter
        // give "F2" then "Enter".
        System.IO.File.WriteAllLines(_configurationFile, new[] { prefix.ToString(), suffix.ToString() });
    }

    public BitmapSource ScanToConnect
    {
        get => _scanToConnect;
        private set => SetProperty(ref _scanToConnect, value);
    }

    private void CacheEditableBitmap(EditableBitmap bitmap)
    {
        // The image takes a round trip through an in-memory BMP, and new Bitmap(image) copies the
        // pixels. The cached bitmap therefore does not depend on the scanner's bitmap, the stream
        // or the decoded image, all of which are released when the using blocks end.
        using (var memoryStream = new System.IO.MemoryStream())
        {
            bitmap.Bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
            memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
            using (var image = System.Drawing.Image.FromStream(memoryStream))
            {
                _cachedEditableImage = new EditableBitmap(new Bitmap(image));
            }
        }
    }

    private void DrawCachedEditableImage()
    {
        // Nothing has been scanned yet, so ScanToConnect keeps its current value.
        if (_cachedEditableImage == null)
            return;

        using (var memoryStream = new System.IO.MemoryStream())
        {
            _cachedEditableImage.Bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
            memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

            // OnLoad decodes all pixels right away, so the frame stays valid after the stream is
            // disposed at the end of the using block.
            var bitmapSource = BitmapFrame.Create(memoryStream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);

            // Freeze the source so it can be used across threads.
            bitmapSource.Freeze();

            ScanToConnect = bitmapSource;
        }
    }

    private void RunPaintProgram(Graphics g)
    {
    }

    protected virtual void Dispose(bool disposing)
    {
        // With disposing false nothing is released. The null-conditional call covers the
        // parameterless constructor and a null scanner passed to the preferences constructor.
        if (disposing)
        {
            Trace.WriteLine("App.Dispose");
            _scanner?.EndBluetoothService();
        }
    }

    public void Dispose()
    {
        Dispose(true);
    }
}
