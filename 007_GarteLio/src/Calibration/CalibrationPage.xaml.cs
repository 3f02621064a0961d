using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using ValtaVel;
using GarteLio;
using System.Windows.Forms.Integration;
using Imaging;
using FENDETOSecurity;
using SkiaSharp.Views.Desktop;
using FenreLor;
using GarviZo.Unit;
using Calibration.ViewModel;
using GarviZo;
using GarteLio.Models;
using GarteLio.ViewModels;
using RenveNex;
using System.Windows.Input;
using System.ComponentModel;

namespace Calibration
{
    /// <summary>
    /// Interaction logic for CalibrationPage.xaml
    /// </summary>
    public partial class CalibrationPage : UserControl, IDisposable
    {
        private HelpModel helpModel;
        private DoubleBufferPanel imageStyle;
        private int labelHeight;
        private int labelLeft;
        private int labelTop;
        private int labelWidth;
        private int lineHeight;
        private ElementHost cSFMenu;
        private GridLayer gridLayer;
        private NumberedPointLayer pointLayer;
        private BitmapManipulatorControl bitmapManipulatorLightOne;
        private BitmapManipulatorControl bitmapManipulatorLightTwo;
        private InteractiveGeometryLayer interactiveGeometryLayer;
        private WindowsFormsHost canvas3mmHost;
        private WindowsFormsHost canvas30mmHost;
        /// <summary>
        /// Pointer positions are kept as System.Drawing.PointF because the image surface is a
        /// Windows Forms control inside WPF. They are not in WPF coordinates.
        /// </summary>
        private System.Drawing.PointF clickLocation;
        private MessageLayer messageLayer;
        private System.Drawing.PointF mouseLocation;
        private CalibrationViewModel viewModel;
        private BitmapLayer verificationTargetLayer;
        private int verificationYOffset;

        private bool init;

        /// <summary>
        /// The database the calibrations come from (none with the local database), the camera image
        /// the dot grid is found in, and the dots found.
        /// </summary>
        private GarteLio.GallevanDatabase.GallevanDBDataContext database;
        private EditableBitmap calibrationImage;
        private GarteLio.Calibration.Detection.ScannerPointDetector detector;

        /// <summary>
        /// Private accessor for the page's view model, which holds the calibration, correction and
        /// verification state the handlers react to.
        /// </summary>
        private CalibrationViewModel Model
        {
            get
            {
                return viewModel;
            }
        }
        public ElementHost CSFMenu
        {
            get
            {
                return cSFMenu;
            }
        }

        private void UpdateMouseHome()
        {
        }

        private void SwitchMouseCursor(System.Drawing.PointF location)
        {
        }

        /// <summary>
        /// A dot grid has been found in the calibration image.
        /// </summary>
        private bool UsingGrid
        {
            get
            {
                return detector?.CalibrationDots?.Count > 0;
            }
        }

        private void NavigateTo(System.Drawing.PointF location)
        {
        }

        /// <summary>
        /// The default "Slab Maker" machine name matches CalibrateCreator. The parameters match
        /// MachinesModel_CurrentMachineChanged, which receives the same set when the machine
        /// changes.
        /// </summary>
        public CalibrationPage(IProductCreatorManager manager, Security security, bool useLocalDB, string selectedMachine = "Slab Maker")
        {
            InitializeComponent();
            helpModel = new HelpModel();
            MachinesModel_CurrentMachineChanged(manager, security, useLocalDB, selectedMachine);
        }

        /// <summary>
        /// This must be called from the context of the UI thread.
        /// </summary>
        private void CreateBitmapManipulators()
        {
            // one manipulator for each of the two lights, hosted side by side
            bitmapManipulatorLightOne = new BitmapManipulatorControl();
            bitmapManipulatorLightTwo = new BitmapManipulatorControl();
            dockBitmapManipulator.Children.Add(new WindowsFormsHost { Child = bitmapManipulatorLightOne });
            dockBitmapManipulator.Children.Add(new WindowsFormsHost { Child = bitmapManipulatorLightTwo });
        }

        /// <summary>
        /// Receives locations in the interactive geometry layer's System.Drawing coordinates, the
        /// same space used by NavigateTo and IsLocationOnImage.
        /// </summary>
        private void InteractiveGeometryLayerMouseMove(System.Drawing.PointF location)
        {
        }

        private void Model_IsEditableChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void CalibrationViewModel_ImageChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void CameraModel_ExposureTimeChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Update the image style button based on the slab image object
        /// </summary>
        private void UpdateImageStyleMessage()
        {
        }
        private void imageStyle_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }
        /// <summary>
        /// Takes the same arguments as the constructor, so the page can be set up again for a newly
        /// selected machine.
        /// </summary>
        private void MachinesModel_CurrentMachineChanged(IProductCreatorManager manager, Security hasp, bool useLocalDB, string selectedMachine = "Slab Maker")
        {
            // The active calibrations of the database (SQL Server, a host); the local database
            // offers none.
            database?.Dispose();
            database = useLocalDB ? null : new GarteLio.GallevanDatabase.GallevanDBDataContext();
            var calibrations = database?.Calibrations.Where(calibration => !calibration.Inactive).ToList() ?? new System.Collections.Generic.List<GarteLio.GallevanDatabase.Calibration>();
            viewModel = new CalibrationViewModel(calibrations, database) { Name = selectedMachine };
            DataContext = viewModel;

            // The product menu: find the dot grid, and the calibration commands of the model.
            var productMenu = new Menu();
            productMenu.Items.Add(new MenuItem { Header = "Calibrate Dot Grid", Command = new Prism.Commands.DelegateCommand(BOKRun_Click) });
            productMenu.Items.Add(new MenuItem { Header = "Auto Calibrate...", Command = new Prism.Commands.DelegateCommand(AutoCalibrate) });
            productMenu.Items.Add(new MenuItem { Header = "Shift Origin", Command = viewModel.ShiftOriginCommand });
            productMenu.Items.Add(new MenuItem { Header = "Activate Calibration", Command = viewModel.ActivateSelectedCommand });
            cSFMenu = new ElementHost { Child = productMenu, Height = 24 };
            init = true;
            UpdateMessage();
        }

        private void ViewModel_CalibrationGridChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void VerificationModel_ErrorImageChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void CorrectionModel_ErrorImageChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The help line says what the operator does next.
        /// </summary>
        private void UpdateMessage()
        {
            helpModel.Help = null == calibrationImage ? "Take a picture of the calibration dot grid."
                : !UsingGrid ? "Choose Calibrate Dot Grid to find the dots."
                : $"{detector.CalibrationDots.Count} dots found, {CalibrationDotDistance} apart.";
            focusWizardHelp.Document = new System.Windows.Documents.FlowDocument(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(helpModel.Help)));
        }

        private void CorrectionModel_GridStatusChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void UpdateStatus()
        {
        }

        private void imageStyle_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        private void imageStyle_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Wired in XAML to the page's IsVisibleChanged event.
        /// </summary>
        private void Page_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible && init)
                UpdateMessage();
        }

        private void VerificationModel_GridStatusChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void UpdateVerificationTargetLayer()
        {
        }

        private void UpdateVerificationMessage()
        {
        }

        private void CalibrationComplete()
        {
            UpdateMessage();
            // the results tiles show the dots found
            ReportGrid.Visibility = UsingGrid ? Visibility.Visible : Visibility.Hidden;
            canvas3mm.InvalidateVisual();
            canvas30mm.InvalidateVisual();
        }

        /// <summary>
        /// A new camera image of the grid: the dots found in the last one no longer apply.
        /// </summary>
        private void ViewModel_CalibrationImageChanged(EditableBitmap image)
        {
            calibrationImage = image;
            detector = null;
            UpdateMessage();
        }

        private void InitializeGridPointers()
        {
        }

        /// <summary>
        /// Update the correction grid arrow
        /// </summary>
        private void UpdateCorrectionGridPointer()
        {
        }

        /// <summary>
        /// Update the verification grid pointer
        /// </summary>
        private void UpdateVerificationGridPointer()
        {
        }

        /// <summary>
        /// Wired in XAML to the page's Loaded event.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (null == bitmapManipulatorLightOne)
                CreateBitmapManipulators();
        }

        /// <summary>
        /// Handles SizeChanged on the whole UserControl.
        /// </summary>
        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private FenreLor.Grid CorrectionGrid
        {
            get
            {
                return null;
            }
        }
        private bool HasCalibrationGrid
        {
            get
            {
                return UsingGrid;
            }
        }
        private Millimeter CalibrationDotDistance
        {
            get
            {
                return (Millimeter)new Measurement(Properties.Settings.Default.CalibDotDistance);
            }
        }

        private bool RequiredPassesCalibrated
        {
            get
            {
                return true;
            }
        }

        public bool ManufacturingMode
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Finds the dot grid in the calibration image and maps the dots onto the square grid.
        /// </summary>
        private async void BOKRun_Click()
        {
            if (null == calibrationImage)
                return;
            busyIndicator.IsBusy = true;
            detector = new GarteLio.Calibration.Detection.ScannerPointDetector(null, 0, null, calibrationImage, 1);
            await detector.DetectAsync(0);
            busyIndicator.IsBusy = false;
            CalibrationComplete();
        }

        private bool VerificationHasErrors
        {
            get
            {
                return true;
            }
        }


        // Initialize the three buttons for focus quality
        private void InitViewMainButton()
        {
        }

        /// <summary>
        /// Handles SizeChanged on mainGrid, separate from the page-level handler above. Both are
        /// wired in XAML.
        /// </summary>
        private void Page_SizeChanged_1(object sender, SizeChangedEventArgs e)
        {
        }


        /// <summary>
        /// Update the layer objects for the grids
        /// </summary>
        private void UpdateGridLayers()
        {
        }

        /// <summary>
        /// Forms key code path. The barcode overload below receives scanner input as a string.
        /// </summary>
        public void KeyCommand(System.Windows.Forms.Keys code)
        {
        }

        /// <summary>
        /// Setup the busy indicator during Auto calibration
        /// </summary>
        private void SetupBusyAutoCalibrating()
        {
            busyIndicator.IsBusy = true;
            helpModel.Help = "Auto calibrating...";
        }

        /// <summary>
        /// Auto calibration asks for the dot pitch (kept as the dot distance setting) and then
        /// finds the dot grid.
        /// </summary>
        private void AutoCalibrate()
        {
            using (var parameters = new AutoCalibrationParameters())
            {
                if (parameters.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                Properties.Settings.Default.CalibDotDistance = parameters.DotPitch.ToString();
            }
            SetupBusyAutoCalibrating();
            BOKRun_Click();
        }

        /// <summary>
        /// A scanned calibration barcode selects the calibration of that barcode number.
        /// </summary>
        public void KeyCommand(string barcode)
        {
            if (!int.TryParse(barcode, out int barcodeID))
                return;
            var match = viewModel?.Calibrations?.OfType<CalibrationViewModel>().FirstOrDefault(calibration => calibration.Calibration.BarcodeID == barcodeID);
            if (null != match)
                viewModel.SelectedCalibration = match;
        }

        /// <summary>
        /// Standard dispose pattern shared with the public Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                database?.Dispose();
                cSFMenu?.Dispose();
                canvas3mmHost?.Dispose();
                canvas30mmHost?.Dispose();
            }
        }

        /// <summary>
        /// Show the WB and Focus panels
        /// </summary>
        private void ViewMainButton_CreateToggle_Checked()
        {
            whiteBalanceDock.Visibility = Visibility.Visible;
            focusWizardHelp.Visibility = Visibility.Visible;
            dockBitmapManipulator.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Show the bitmap manipulator
        /// </summary>
        private void ViewMainButton_CreateToggle_Unchecked()
        {
            whiteBalanceDock.Visibility = Visibility.Collapsed;
            focusWizardHelp.Visibility = Visibility.Collapsed;
            dockBitmapManipulator.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hide all of the main page debug elements.  Cross hairs
        /// for the live camera view and the grid layers for the
        /// after correction images.
        /// </summary>
        private void ViewDebugButton_CreateToggle_Checked()
        {
        }

        private void ViewDebugButton_CreateToggle_Unchecked()
        {
        }

        private void ViewRawButton_CreateToggle_Checked()
        {

        }

        private void ViewRawButton_CreateToggle_Unchecked()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Paint handler for the canvas3mm report tile, top-left of ReportGrid.
        /// </summary>
        private void Canvas3mm_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            DrawCorrections(e, 3);
        }

        /// <summary>
        /// Paint handler for the canvas30mm report tile, top-right of ReportGrid.
        /// </summary>
        private void Canvas30mm_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            DrawCorrections(e, 30);
        }

        /// <summary>
        /// Each dot of the grid at its place on the tile, green where the correction that maps it
        /// onto the grid is within the tolerance (millimetres, one dot pitch being the dot distance),
        /// red beyond it.
        /// </summary>
        private void DrawCorrections(SKPaintSurfaceEventArgs e, double toleranceMm)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear(SkiaSharp.SKColors.White);
            if (!UsingGrid)
                return;
            var dots = detector.CalibrationDots;
            float maxX = dots.Max(dot => dot.CorrectedLocation.X), maxY = dots.Max(dot => dot.CorrectedLocation.Y);
            float scale = Math.Min(e.Info.Width / (maxX + 1), e.Info.Height / (maxY + 1));
            double pitch = Math.Sqrt(Math.Pow(dots[1].CorrectedLocation.X - dots[0].CorrectedLocation.X, 2) + Math.Pow(dots[1].CorrectedLocation.Y - dots[0].CorrectedLocation.Y, 2));
            double millimetresPerPixel = CalibrationDotDistance.Datum / pitch;
            using (var within = new SkiaSharp.SKPaint { Color = SkiaSharp.SKColors.Green, IsAntialias = true })
            using (var beyond = new SkiaSharp.SKPaint { Color = SkiaSharp.SKColors.Red, IsAntialias = true })
                foreach (var dot in dots)
                    canvas.DrawCircle(dot.CorrectedLocation.X * scale, dot.CorrectedLocation.Y * scale, 3, dot.Delta.Length() * millimetresPerPixel <= toleranceMm ? within : beyond);
        }

        /// <summary>
        /// Shared by canvasLight0 and canvasLight1. Any difference between the two tiles must come
        /// from the sender.
        /// </summary>
        private void CanvasLight_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
        }

        /// <summary>
        /// Takes a point in System.Drawing coordinates of the hosted image control.
        /// </summary>
        private bool IsLocationOnImage(System.Drawing.PointF location)
        {
            return null != calibrationImage && calibrationImage.ContainsPoint((int)location.X, (int)location.Y);
        }
    }
}
