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
using Calibration.Devices.RemoteControl;
using Calibration.Models;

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
        /// The database the calibrations come from (none with the local database); the calibration
        /// model (the camera image the dot grid is found in, and the dots found), the results and
        /// the focus wizard over it.
        /// </summary>
        private GarteLio.GallevanDatabase.GallevanDBDataContext database;
        private readonly CalibrationModel calibrationModel = new CalibrationModel();
        private CalibrationResultsViewModel results;
        private FocusWizardViewModel focusWizard;
        private Security security;

        /// <summary>
        /// The devices (hosts): the stage carrying the camera, the lights, and the camera service
        /// that takes the photos and sets exposure and white balance.
        /// </summary>
        private readonly StageController stage = new StageController();
        private readonly LightsManager lights = new LightsManager();
        private GalviNia.FENDETOCameraServiceController cameraController;

        /// <summary>
        /// The three view toggles: main (white balance and focus panels), debug (the dots found
        /// over the image) and raw (the dots where the camera saw them rather than on the grid).
        /// </summary>
        private System.Windows.Controls.Primitives.ToggleButton viewMainButton;
        private System.Windows.Controls.Primitives.ToggleButton viewDebugButton;
        private System.Windows.Controls.Primitives.ToggleButton viewRawButton;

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

        /// <summary>
        /// The pointer goes back to the middle of the image.
        /// </summary>
        private void UpdateMouseHome()
        {
            var image = calibrationModel.Image;
            mouseLocation = null == image ? System.Drawing.PointF.Empty : new System.Drawing.PointF(image.Width / 2f, image.Height / 2f);
            imageStyle?.Invalidate();
        }

        private void SwitchMouseCursor(System.Drawing.PointF location)
        {
            imageStyle.Cursor = IsLocationOnImage(location) ? System.Windows.Forms.Cursors.Cross : System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// A dot grid has been found in the calibration image.
        /// </summary>
        private bool UsingGrid
        {
            get
            {
                return calibrationModel.HasGrid;
            }
        }

        /// <summary>
        /// A click on the image picks that point: the help line gives it and the nearest dot found.
        /// </summary>
        private void NavigateTo(System.Drawing.PointF location)
        {
            if (!IsLocationOnImage(location))
                return;
            clickLocation = location;
            string nearest = "";
            if (UsingGrid)
            {
                var dot = calibrationModel.Detector.CalibrationDots.OrderBy(d => Math.Pow(d.DistortedLocation.X - location.X, 2) + Math.Pow(d.DistortedLocation.Y - location.Y, 2)).First();
                nearest = $", nearest dot moved {dot.Delta.Length() * calibrationModel.MillimetresPerPixel(CalibrationDotDistance.Datum):0.00} mm";
            }
            helpModel.Help = $"{location.X:0}, {location.Y:0}{nearest}";
            imageStyle.Invalidate();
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
            results = new CalibrationResultsViewModel(calibrationModel, false) { HelpSystem = helpModel };
            focusWizard = new FocusWizardViewModel(calibrationModel);
            calibrationModel.PropertyChanged += CalibrationViewModel_ImageChanged;
            calibrationModel.PropertyChanged += ViewModel_CalibrationGridChanged;
            results.PropertyChanged += CorrectionModel_GridStatusChanged;
            results.PropertyChanged += VerificationModel_ErrorImageChanged;
            results.PropertyChanged += CameraModel_ExposureTimeChanged;
            MachinesModel_CurrentMachineChanged(manager, security, useLocalDB, selectedMachine);
            InitViewMainButton();
            InitializeGridPointers();

            // the live data buttons move the stage and switch the light
            Home.Click += (sender, e) => { stage.Home(); UpdateStatus(); };
            JogMinus.Click += (sender, e) => Jog(-1);
            JogPlus.Click += (sender, e) => Jog(1);
            LightToggle.Click += (sender, e) => { lights.SetLights(!lights.LightsOn); UpdateStatus(); };
            EStop.Click += (sender, e) => { stage.EmergencyStop(); UpdateStatus(); };
            LightingTemperature.LostFocus += (sender, e) => CameraService?.SetWhiteBalance(LightingTemperature.Text);
            ScanDistanceValue.LostFocus += (sender, e) => SetScan();
            ScanLimitValue.LostFocus += (sender, e) => SetScan();
        }

        /// <summary>
        /// The scan distance and speed boxes set the stage's scan once both hold a value.
        /// </summary>
        private void SetScan()
        {
            if (!Measurement.CanConvertFrom(ScanDistanceValue.Text) || !double.TryParse(ScanLimitValue.Text, out double speed))
                return;
            stage.SetScan(((Millimeter)new Measurement(ScanDistanceValue.Text)).Datum, speed);
            UpdateStatus();
        }

        /// <summary>
        /// The camera service's settings calls go through the client's channel.
        /// </summary>
        private GalviNia.CameraServiceReference.ICameraService CameraService => cameraController?.Service?.InnerChannel as GalviNia.CameraServiceReference.ICameraService;

        /// <summary>
        /// Moves the stage by the distance in the go-to box, forwards or back.
        /// </summary>
        private void Jog(int direction)
        {
            if (!Measurement.CanConvertFrom(GoToValue.Text))
                return;
            stage.MoveBy(direction * ((Millimeter)new Measurement(GoToValue.Text)).Datum);
            UpdateStatus();
        }

        /// <summary>
        /// Takes a picture of the dot grid through the camera service (a host); it arrives through
        /// ViewModel_CalibrationImageChanged.
        /// </summary>
        private void TakePicture()
        {
            if (null == cameraController)
            {
                cameraController = new GalviNia.FENDETOCameraServiceController(Dispatcher);
                cameraController.OnPhotoAvailable += (sender, e) => Dispatcher.Invoke(() => ViewModel_CalibrationImageChanged(new EditableBitmap(e.Photo ?? new System.Drawing.Bitmap(e.Name))));
            }
            cameraController.TakePhoto(false);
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
            mouseLocation = location;
            SwitchMouseCursor(location);
            if (imageStyle.Capture)
                NavigateTo(location);
        }

        /// <summary>
        /// The selected calibration decides whether it can be activated.
        /// </summary>
        private void Model_IsEditableChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Calibration")
                foreach (var item in ((Menu)cSFMenu.Child).Items.OfType<MenuItem>().Where(item => item.Command == viewModel.ActivateSelectedCommand))
                    item.IsEnabled = null != viewModel.Calibration;
        }

        private void CalibrationViewModel_ImageChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(CalibrationModel.Image))
                return;
            UpdateMouseHome();
            UpdateImageStyleMessage();
            UpdateMessage();
        }

        /// <summary>
        /// A changed exposure offset goes to the camera (a host) as its exposure.
        /// </summary>
        private void CameraModel_ExposureTimeChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CalibrationResultsViewModel.ExposureOffset))
                CameraService?.SetShutterSpeed(results.ExposureOffsetText);
        }

        /// <summary>
        /// Update the image style button based on the slab image object
        /// </summary>
        private void UpdateImageStyleMessage()
        {
            imageStyle.AccessibleDescription = null == calibrationModel.Image ? "Click to take a picture" : $"{calibrationModel.Image.Width} x {calibrationModel.Image.Height}";
            imageStyle.Invalidate();
        }

        /// <summary>
        /// Without an image a click takes a picture; on the image it picks the point clicked.
        /// </summary>
        private void imageStyle_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (null == calibrationModel.Image)
                TakePicture();
            else
                NavigateTo(ToImage(e.Location));
        }

        /// <summary>
        /// The image is drawn whole in the panel: a panel point over the image's scale.
        /// </summary>
        private float ImageScale => null == calibrationModel.Image ? 1 : Math.Min((float)imageStyle.Width / calibrationModel.Image.Width, (float)imageStyle.Height / calibrationModel.Image.Height);

        private System.Drawing.PointF ToImage(System.Drawing.Point panelPoint)
        {
            return new System.Drawing.PointF(panelPoint.X / ImageScale, panelPoint.Y / ImageScale);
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
            viewModel.PropertyChanged += Model_IsEditableChanged;
            this.security = hasp;
            var productMenu = new Menu();
            productMenu.Items.Add(new MenuItem { Header = "Calibrate Dot Grid", Command = new Prism.Commands.DelegateCommand(BOKRun_Click) });
            productMenu.Items.Add(new MenuItem { Header = "Auto Calibrate...", Command = new Prism.Commands.DelegateCommand(AutoCalibrate) });
            productMenu.Items.Add(new MenuItem { Header = "Shift Origin", Command = new Prism.Commands.DelegateCommand(() => ShowPhotostationLayout(selectedMachine)), IsEnabled = null != database });
            productMenu.Items.Add(new MenuItem { Header = "Activate Calibration", Command = viewModel.ActivateSelectedCommand, IsEnabled = false });
            cSFMenu = new ElementHost { Child = productMenu, Height = 24 };
            init = true;
            UpdateMessage();
        }

        /// <summary>
        /// The origin is shifted in the photostation layout window, over the machine's
        /// photostations and their calibrations.
        /// </summary>
        private void ShowPhotostationLayout(string machineName)
        {
            var machine = database?.MachineConfigs.FirstOrDefault(m => m.ID == machineName);
            if (null == machine)
                return;
            new LayoutPhotostationWindow(database, machine).ShowDialog();
        }

        private void ViewModel_CalibrationGridChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(CalibrationModel.Detector))
                return;
            UpdateGridLayers();
            CorrectionModel_ErrorImageChanged(sender, e);
        }

        private void VerificationModel_ErrorImageChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateVerificationTargetLayer();
            UpdateVerificationGridPointer();
        }

        private void CorrectionModel_ErrorImageChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateCorrectionGridPointer();
        }

        /// <summary>
        /// The help line says what the operator does next.
        /// </summary>
        private void UpdateMessage()
        {
            helpModel.Help = null == calibrationModel.Image ? "Take a picture of the calibration dot grid."
                : !UsingGrid ? "Choose Calibrate Dot Grid to find the dots."
                : $"{calibrationModel.Detector.CalibrationDots.Count} dots found, {CalibrationDotDistance} apart.";
            focusWizardHelp.Document = new System.Windows.Documents.FlowDocument(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(helpModel.Help)));
        }

        private void CorrectionModel_GridStatusChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateStatus();
        }

        /// <summary>
        /// The stage's position, speed and torque, the light, and the grid's state.
        /// </summary>
        private void UpdateStatus()
        {
            PosValue.Content = stage.Position.ToString("0.0");
            SpeedValue.Content = stage.Speed.ToString("0.0");
            TorqueValue.Content = stage.Torque.ToString("0.0");
            LightingOverlay.Fill = lights.LightsOn ? null : new SolidColorBrush(Color.FromArgb(96, 0, 0, 0));
            ReportGrid.Visibility = results.HasCalibrated ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// The image, and with the debug view the dots found: where the camera saw them with the
        /// raw view, else on the grid, green within 3 mm of their grid place and red beyond.
        /// </summary>
        private void imageStyle_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            var image = calibrationModel.Image;
            if (null == image)
                return;
            float scale = ImageScale;
            e.Graphics.DrawImage(image.Bitmap, 0, 0, image.Width * scale, image.Height * scale);
            if (!UsingGrid || viewDebugButton?.IsChecked != true)
                return;
            double millimetresPerPixel = calibrationModel.MillimetresPerPixel(CalibrationDotDistance.Datum);
            bool raw = viewRawButton?.IsChecked == true;
            foreach (var dot in calibrationModel.Detector.CalibrationDots)
            {
                var at = raw ? dot.DistortedLocation : dot.CorrectedLocation;
                var brush = dot.Delta.Length() * millimetresPerPixel <= 3 ? System.Drawing.Brushes.Lime : System.Drawing.Brushes.Red;
                e.Graphics.FillEllipse(brush, at.X * scale - 2, at.Y * scale - 2, 5, 5);
            }
        }

        private void imageStyle_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            InteractiveGeometryLayerMouseMove(ToImage(e.Location));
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
            UpdateVerificationMessage();
        }

        /// <summary>
        /// The verification layer shows the image while the calibration has errors.
        /// </summary>
        private void UpdateVerificationTargetLayer()
        {
            verificationTargetLayer.Visible = VerificationHasErrors;
            if (null != calibrationModel.Image)
                verificationTargetLayer.SetBitmap(calibrationModel.Image);
        }

        private void UpdateVerificationMessage()
        {
            if (!results.HasCalibrated)
                return;
            helpModel.Help = results.HasGridErrors ? $"Only {calibrationModel.Detector.CalibrationDots?.Count ?? 0} dots found: the whole grid must be in the picture."
                : VerificationHasErrors ? $"The grid is distorted by up to {results.MaximumDistortion}."
                : $"Calibrated: distortion {results.MinimumDistortion} to {results.MaximumDistortion}.";
        }

        private void CalibrationComplete()
        {
            UpdateMessage();
            UpdateVerificationMessage();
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
            calibrationModel.Image = image;
        }

        /// <summary>
        /// The layers over the calibration image and the image surface itself.
        /// </summary>
        private void InitializeGridPointers()
        {
            gridLayer = new GridLayer();
            pointLayer = new NumberedPointLayer();
            interactiveGeometryLayer = new InteractiveGeometryLayer();
            messageLayer = new MessageLayer();
            verificationTargetLayer = new BitmapLayer { Visible = false };
            imageStyle = new DoubleBufferPanel { Dock = System.Windows.Forms.DockStyle.Fill };
            imageStyle.Paint += imageStyle_Paint;
            imageStyle.MouseClick += imageStyle_MouseClick;
            imageStyle.MouseMove += imageStyle_MouseMove;
            UpdateGridLayers();
        }

        /// <summary>
        /// Update the correction grid arrow
        /// </summary>
        private void UpdateCorrectionGridPointer()
        {
            pointLayer.Visible = UsingGrid;
            imageStyle.Invalidate();
        }

        /// <summary>
        /// Update the verification grid pointer
        /// </summary>
        private void UpdateVerificationGridPointer()
        {
            messageLayer.Visible = results.HasCalibrated && VerificationHasErrors;
        }

        /// <summary>
        /// Wired in XAML to the page's Loaded event.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (null == bitmapManipulatorLightOne)
            {
                dockBitmapManipulator.Children.Add(new WindowsFormsHost { Child = imageStyle });
                CreateBitmapManipulators();
            }
            UpdateStatus();
        }

        /// <summary>
        /// Handles SizeChanged on the whole UserControl.
        /// </summary>
        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            imageStyle?.Invalidate();
        }

        private FenreLor.Grid CorrectionGrid
        {
            get
            {
                return results.CorrectionGrid;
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
                return (Millimeter)new Measurement(Properties.Settings.Default.CalibDotDistance, ParseStyle.EuropeanUnits);
            }
        }

        private bool RequiredPassesCalibrated
        {
            get
            {
                return results.HasCalibratedSuccessfully;
            }
        }

        /// <summary>
        /// Manufacturing mode is a flag of the licence.
        /// </summary>
        public bool ManufacturingMode
        {
            get
            {
                return security?.IsFlagActive("ManufacturingMode", false) == true;
            }
        }

        /// <summary>
        /// Finds the dot grid in the calibration image and maps the dots onto the square grid.
        /// </summary>
        private async void BOKRun_Click()
        {
            if (null == calibrationModel.Image)
            {
                // nothing to calibrate: Auto Calibrate's busy state and help line end here
                busyIndicator.IsBusy = false;
                UpdateMessage();
                return;
            }
            busyIndicator.IsBusy = true;
            await calibrationModel.CalibrateAsync();
            busyIndicator.IsBusy = false;
            CalibrationComplete();
        }

        private bool VerificationHasErrors
        {
            get
            {
                return results.HasErrors;
            }
        }


        // Initialize the three buttons for focus quality
        private void InitViewMainButton()
        {
            viewMainButton = CreateToggle("Main", ViewMainButton_CreateToggle_Checked, ViewMainButton_CreateToggle_Unchecked);
            viewDebugButton = CreateToggle("Debug", ViewDebugButton_CreateToggle_Checked, ViewDebugButton_CreateToggle_Unchecked);
            viewRawButton = CreateToggle("Raw", ViewRawButton_CreateToggle_Checked, ViewRawButton_CreateToggle_Unchecked);
            viewMainButton.IsChecked = true;

            // the focus panel: a focus photo of the ortho camera is taken and shown
            whiteBalanceDock.Children.Add(new Button { Content = "Take Focus Photo", Command = focusWizard.TakePhotoCommand });
            whiteBalanceDock.Children.Add(new Button { Content = "Show Focus Photo", Command = focusWizard.ShowPhotoCommand });
        }

        private System.Windows.Controls.Primitives.ToggleButton CreateToggle(string text, Action isChecked, Action isUnchecked)
        {
            var toggle = new System.Windows.Controls.Primitives.ToggleButton { Content = text };
            toggle.Checked += (sender, e) => isChecked();
            toggle.Unchecked += (sender, e) => isUnchecked();
            menu.Items.Add(toggle);
            return toggle;
        }

        /// <summary>
        /// Handles SizeChanged on mainGrid, separate from the page-level handler above. Both are
        /// wired in XAML.
        /// </summary>
        private void Page_SizeChanged_1(object sender, SizeChangedEventArgs e)
        {
            ReportGrid.MaxHeight = Math.Max(0, e.NewSize.Height / 2);
        }


        /// <summary>
        /// Update the layer objects for the grids
        /// </summary>
        private void UpdateGridLayers()
        {
            gridLayer.Visible = UsingGrid && viewDebugButton?.IsChecked == true;
            pointLayer.Visible = gridLayer.Visible;
            if (UsingGrid)
                gridLayer.GridInterval = CalibrationDotDistance;
            imageStyle.Invalidate();
        }

        /// <summary>
        /// Forms key code path. The barcode overload below receives scanner input as a string.
        /// The keys do what the live data buttons do: home, jog back and forth, light, stop; F5
        /// takes a picture of the grid.
        /// </summary>
        public void KeyCommand(System.Windows.Forms.Keys code)
        {
            switch (code)
            {
                case System.Windows.Forms.Keys.Home:
                    stage.Home();
                    break;
                case System.Windows.Forms.Keys.Left:
                    Jog(-1);
                    break;
                case System.Windows.Forms.Keys.Right:
                    Jog(1);
                    break;
                case System.Windows.Forms.Keys.L:
                    lights.SetLights(!lights.LightsOn);
                    break;
                case System.Windows.Forms.Keys.Escape:
                    stage.EmergencyStop();
                    break;
                case System.Windows.Forms.Keys.F5:
                    TakePicture();
                    break;
            }
            UpdateStatus();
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
                CalibrateCreator.SavePreferences();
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
                results.Dispose();
                focusWizard.Dispose();
                stage.Dispose();
                lights.Dispose();
                cameraController?.Dispose();
                imageStyle?.Dispose();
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
            UpdateGridLayers();
        }

        private void ViewDebugButton_CreateToggle_Unchecked()
        {
            UpdateGridLayers();
        }

        private void ViewRawButton_CreateToggle_Checked()
        {
            imageStyle.Invalidate();
        }

        private void ViewRawButton_CreateToggle_Unchecked()
        {
            imageStyle.Invalidate();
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
            var dots = calibrationModel.Detector.CalibrationDots;
            float maxX = dots.Max(dot => dot.CorrectedLocation.X), maxY = dots.Max(dot => dot.CorrectedLocation.Y);
            float scale = Math.Min(e.Info.Width / (maxX + 1), e.Info.Height / (maxY + 1));
            double millimetresPerPixel = calibrationModel.MillimetresPerPixel(CalibrationDotDistance.Datum);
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
            // canvasLight0: the white of each band of the picture as taken; canvasLight1: the same
            // whites through the lighting tables, evened out
            var canvas = e.Surface.Canvas;
            canvas.Clear(SkiaSharp.SKColors.White);
            if (null == calibrationModel.Image)
                return;
            int bands = CalibrationResultsViewModel.LightingBands;
            var whites = calibrationModel.BandWhites(bands);
            var luts = sender == canvasLight1 ? calibrationModel.LightingLUTs(bands) : null;
            float height = e.Info.Height / (float)bands;
            using (var paint = new SkiaSharp.SKPaint())
                for (int band = 0; band < bands; band++)
                {
                    var level = new byte[3];
                    for (int channel = 0; channel < 3; channel++)
                    {
                        int value = (int)Math.Round(whites[band, channel] * 4095);
                        level[channel] = (byte)((luts?.Evaluate(band, channel, value) ?? value) * 255 / 4095);
                    }
                    paint.Color = new SkiaSharp.SKColor(level[0], level[1], level[2]);
                    canvas.DrawRect(0, band * height, e.Info.Width, height, paint);
                }
        }

        /// <summary>
        /// Takes a point in System.Drawing coordinates of the hosted image control.
        /// </summary>
        private bool IsLocationOnImage(System.Drawing.PointF location)
        {
            return null != calibrationModel.Image && calibrationModel.Image.ContainsPoint((int)location.X, (int)location.Y);
        }
    }
}
