/*
 * Backs a preferences window by holding editable settings as properties that raise change
 * notifications, plus commands that open helper windows and file dialogs and that save and close.
 * The full constructor stores the scanner first, then builds the hotkey controls and the scanner
 * configuration model, then applies the start tab and picks a machine. The machine setter and the
 * save command both call into that configuration model, so it has to exist before either runs.
 * Saving hands the prefix and suffix hotkeys to the configuration model, may show a pending
 * warning, then moves the window to the screen origin and closes it.
 */
using GarteLio.GallevanDatabase;
using GarteLio;
using GarteLio.ViewModels;
using RenveNex.Gallevan;
using PrideTra.Manners;
using Prism.Commands;
using Prism.Mvvm;
using Gallevan.Controls;
using Gallevan.Options;
using Gallevan.Utilities;
using Gallevan.Views;
using PrideTra;
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ZENTAREN;
using GarviZo;

namespace Gallevan.ViewModel
{
	public class PreferenceViewModel: BindableBase
	{
        /// <summary>
        /// When not null, SaveAndCloseCommand shows this text in a warning box titled about counter
        /// definitions before the window closes.
        /// </summary>
        private string _databaseBackupScheduledMessage;
        private GallevanDBDataContext db;
        public MachineOptionsViewModel MachineViewModel { get; }

        public BluetoothScanner Scanner { get; private set; }
        public ConfigureScannerModel configureScannerModel { get; set; }

        public ICommand SaveAndCloseCommand { get; private set; }
        public ICommand OpenCustomLabelCommand { get; private set; }
        public ICommand OpenPropertyGeneratorCommand { get; private set; }
        public ICommand OpenPhotostationSetupCommand { get; private set; }
        public ICommand BrowseExecutionPathCommand { get; private set; }
        public ICommand BrowseDXFSavePathCommand { get; private set; }
        public ICommand CloseCommand { get; private set; }

        /// <summary>
        /// These three are plain auto-properties: unlike the settings further down, assigning them
        /// raises no PropertyChanged, so a bound view only sees the value present when it first
        /// binds.
        /// </summary>
        public bool HasSlabMaker { get; set; }
        public bool HasTelneVex { get; set; }
        public bool HasCamera { get; set; }

        /// <summary>
        /// Holds the most recently opened property generator window; its Closing handler clears
        /// LoadedPropertyGenerator so the command can open a new one.
        /// </summary>
        private ISlabPropertyGenerator _propertyGenerator;
        private string _queueDirectory;
        private int _systemTolerance;
        private bool _reverseMouseZoom;
        private bool _reverseMouseRotate;
        private bool _useMetricUnits;
        private Measurement _zeroTolerance;
        private string _executeProgramPath;
        private string _executeParameters;
        private bool _exitAfterExecute;
        private bool _enableSlabConsumer;
        private bool _useLocalCache;
        private string _totalCacheSize;
        private string _cacheCheckFrequency;
        private bool _cameraService;
        private bool _disableRawProcessing;
        private bool _deferCalibrationProcessing;
        private bool _hideCounterEdges;
        private bool _disableHighResolutionFiltering;
        private bool _toolsNonModal;
        private bool _enhancedGraphics;
        private bool _useLowResolution;
        private int _counterOpacity;
        private bool _useActiveOpacityForDeselected;
        private bool _disableAutoTemplateVisibility;
        private uint _unselectedCounterOpacityPercent;
        private Measurement _slabGridWidth;
        private Measurement _slabGridHeight;
        private string _exportDimensions;
        private bool _usePresentationImages;
        /// <summary>
        /// Backing field for SelectedMachine; it only ever receives non-null items.
        /// </summary>
        private MachineComboBoxItem myMachine;
        private string _locatorExportFile;
        private bool _Exiting;

        #region TelbeRo.RenveNex
        /// <summary>
        /// Passed as the second argument to SaveCountryAndSuffixSettings when the user saves.
        /// </summary>
        public HotkeyControl Suffix { get; set; }

        public HotkeyControl Prefix { get; set; }
        #endregion

        #region Ctor Helper Callers
        private void SetupHotkeys()
        {
            // Default suffix hotkey is F3 with no modifier.
            Suffix = new HotkeyControl
            {
                Hotkey = System.Windows.Forms.Keys.F3
            };
            // Prefix defaults to F4 with no modifier and is passed as the first argument when
            // saving.
            Prefix = new HotkeyControl
            {
                Hotkey = System.Windows.Forms.Keys.F4
            };
        }

        private void SetupConfigureScannerModel()
        {
            // Takes whatever Scanner holds right now: the full constructor assigns it beforehand,
            // but in the parameterless constructor Scanner is still null at this point.
            this.configureScannerModel = new ConfigureScannerModel(this.Scanner, "Gallevan.InternalScannerConfiguration.txt");
        }

        private void SetupOnLaunchTab(SelectedTab startTab)
        {
            // Null leaves SelectedTopTab at its default of 0; any other value becomes the tab
            // index directly, for example Slab gives 2 and DXF gives 5.
            if (startTab != SelectedTab.Null)
                this.SelectedTopTab = (int)startTab;
        }

        #endregion

        /// <summary>
        /// Only the hotkeys and the configuration model are set up here, so every command stays
        /// null and no machine is selected.
        /// </summary>
        public PreferenceViewModel()
        {
            this.SetupHotkeys();
            this.SetupConfigureScannerModel();
        }

        public PreferenceViewModel(SelectedTab startTab
                                 , GallevanL licenses
                                 , BluetoothScanner scanner
                                 , string localDBConnectionString = null)
                                 : base()
        {
            // Must come before SetupConfigureScannerModel, which reads Scanner when it builds the
            // model.
            this.Scanner = scanner;

            this.SetupHotkeys();
            this.SetupConfigureScannerModel();
            this.SetupOnLaunchTab(startTab);

            // Machines starts empty and nothing is added before this line, so FirstOrDefault
            // yields null here and the setter, which ignores null, leaves the selection unset.
            SelectedMachine = Machines.FirstOrDefault();

            this.OpenCustomLabelCommand = new DelegateCommand<object>((p) =>
            {
                // The as cast yields null for any parameter that is not a PropertyItem, and the
                // label then opens with its sections unset.
                PropertyItem i = p as PropertyItem;

                CustomLabel label = new CustomLabel
                {
                    PropertyType = "CustomLabel"
                };

                if (i != null)
                {
                    // The item's Value goes into the first section and its Name into the second,
                    // so an item named Color with value Red gives Section1 Red and Section2 Color.
                    label.Section1 = i.Value;
                    label.Section2 = i.Name;
                }

                // ShowDialog makes this window modal over the main window, and the command blocks
                // until it closes.
                Views.CustomLabelWindow dlg = new Views.CustomLabelWindow
                {
                    Owner = Application.Current.MainWindow,
                    DataContext = label,
                    DialogMode = false
                };

                // The lambda ends after this line whatever the result, so cancelling and
                // confirming take the same path.
                if (dlg.ShowDialog() == false)
                    return;
            });

            this.OpenPropertyGeneratorCommand = new DelegateCommand<object>((p) =>
            {
                // The flag stops a second generator window from opening while one is already
                // shown.
                if (this.LoadedPropertyGenerator == true)
                    return;

                this._propertyGenerator = MannerSettings.MannerLoader(false).PropertyGenerator;
                this.LoadedPropertyGenerator = true;
                // The handler is attached before Show, so closing the window always resets the
                // flag and lets the command open it again.
                this._propertyGenerator.Closing += (s, ea) =>
                {
                    this.LoadedPropertyGenerator = false;
                };
                this._propertyGenerator.Show();
            });

            this.OpenPhotostationSetupCommand = new DelegateCommand<object>((p) =>
            {
                // Looks one folder above the current working directory, so a working directory of
                // C:\App\bin starts C:\App\PhotostationSetup.exe.
                System.Diagnostics.Process.Start(System.IO.Directory.GetParent(System.Environment.CurrentDirectory).FullName + @"\PhotostationSetup.exe");
            });


            this.BrowseExecutionPathCommand = new DelegateCommand<object>((p) =>
            {
                // The filter and its default entry come from FilterDb, which keeps them in step
                // with the other file dialogs.
                var ofd = new Microsoft.Win32.OpenFileDialog
                {
					Filter = FilterDb.ProgramFileFilter,
					FilterIndex = FilterDb.ProgramFileFilterDefaultSelection
                };

				// ShowDialog returns a nullable bool, so only an explicit true stores the path;
				// cancelling leaves ExecuteProgramPath unchanged.
				if (ofd.ShowDialog() == true)
					ExecuteProgramPath = ofd.FileName;
			});

            this.BrowseDXFSavePathCommand = new DelegateCommand<object>((p) =>
            {
                // The default extension is given without a period, and the dialog appends it when
                // the user types a name with no extension.
                var sfd = new Microsoft.Win32.SaveFileDialog
                {
                    DefaultExt = FilterDb.DxfExtensionWithoutPeriod,
                    Filter = FilterDb.DxfFileFilter
                };

                // Only a confirmed dialog changes LocatorExportFile, which in turn raises a
                // notification only if the name differs.
                if (sfd.ShowDialog() == true )
                    LocatorExportFile = sfd.FileName;
            });

            // The parameter has to be the PreferenceWindow itself, because the direct casts below
            // throw for any other object and a null parameter fails on the Left assignment.
            this.SaveAndCloseCommand = new DelegateCommand<object>((p) =>
            {
                // The hotkeys are saved first, before the warning box and the window handling.
                this.configureScannerModel.SaveCountryAndSuffixSettings(this.Prefix.Hotkey, this.Suffix.Hotkey);

                if (_databaseBackupScheduledMessage != null)
                    RadMessageBox.Show(this._databaseBackupScheduledMessage, "Counter Definitions are Changing", MessageBoxButton.OK, RadMessageBoxIcon.Warning);

                // Move the window back to the main screen, in case any of the settings that we are closing make it go off-screen.
                // This should never happen since the preferences screen starts off in the upper left, but this safety is here to prevent problems that we have
                // not anticipated, or which may come from windows rendering on new and differently-configured OSes in the future.
                ((PreferenceWindow)(p)).Left = ((PreferenceWindow)(p)).Top = 0;

                ((PreferenceWindow)(p)).Close();
            });

            // Unlike the save command, this uses an as cast, so a parameter that is not a
            // PreferenceWindow just does nothing.
            this.CloseCommand = new DelegateCommand<object>((p) =>
            {
                (p as PreferenceWindow)?.Close();
            });
        }

        /// <summary>
        /// True from just before the generator window is shown until its Closing event fires;
        /// setting it raises no notification.
        /// </summary>
        public bool LoadedPropertyGenerator { get; private set; }
        /// <summary>
        /// Like most of the settings below, this setter raises PropertyChanged only when the value
        /// really changes, so bindings are not refreshed for repeated assignments.
        /// </summary>
        public string QueueDirectory
        {
            get => this._queueDirectory;
            set
            {
                if (value != this.QueueDirectory)
                {
                    this._queueDirectory = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Has no range check: any int, negatives included, is stored.
        /// </summary>
        public int SystemTolerance
        {
            get => this._systemTolerance;
            set
            {
                if (this._systemTolerance != value)
                {
                    this._systemTolerance = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool ReverseMouseZoom
        {
            get => this._reverseMouseZoom;
            set
            {
                if (value != this._reverseMouseZoom)
                {
                    this._reverseMouseZoom = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool ReverseMouseRotate
        {
            get => this._reverseMouseRotate;
            set
            {
                if (value != this._reverseMouseRotate)
                {
                    this._reverseMouseRotate = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool UseMetricUnits
        {
            get => this._useMetricUnits;
            set
            {
                if (value != this.UseMetricUnits)
                {
                    this._useMetricUnits = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Unlike its neighbours, this setter raises PropertyChanged on every assignment, even when
        /// the same Measurement is set again.
        /// </summary>
        public Measurement ZeroTolerance
        {
            get => this._zeroTolerance;
            set
            {
                this._zeroTolerance = value;
                this.RaisePropertyChanged();
            }
        }

        public string ExecuteProgramPath
        {
            get => this._executeProgramPath;
            set
            {
                if (value != this.ExecuteProgramPath)
                {
                    this._executeProgramPath = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public string ExecuteParameters
        {
            get => this._executeParameters;
            set
            {
                if (value != this.ExecuteParameters)
                {
                    this._executeParameters = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool ExitAfterExecute
        {
            get => this._exitAfterExecute;
            set
            {
                if (value != this.ExitAfterExecute)
                {
                    this._exitAfterExecute = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool EnableSlabConsumer
        {
            get => this._enableSlabConsumer;
            set
            {
                if (value != this._enableSlabConsumer)
                {
                    this._enableSlabConsumer = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool UseLocalCache
        {
            get => this._useLocalCache;
            set
            {
                if (value != this.UseLocalCache)
                {
                    this._useLocalCache = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Held as a string with no parsing or validation here, so any text is stored as given.
        /// </summary>
        public string TotalCacheSize
        {
            get => this._totalCacheSize;
            set
            {
                if (value != this._totalCacheSize)
                {
                    this._totalCacheSize = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Also held as raw text; turning it into a number or an interval is left to whoever reads
        /// it.
        /// </summary>
        public string CacheCheckFrequency
        {
            get => this._cacheCheckFrequency;
            set
            {
                if (value != this._cacheCheckFrequency)
                {
                    this._cacheCheckFrequency = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool CameraService
        {
            get => this._cameraService;
            set
            {
                if (value != this._cameraService)
                {
                    this._cameraService = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool DisableRawProcessing
        {
            get => this._disableRawProcessing;
            set
            {
                if (value != this.DisableRawProcessing)
                {
                    this._disableRawProcessing = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool DeferCalibrationProcessing
        {
            get => this._deferCalibrationProcessing;
            set
            {
                if (value != this._deferCalibrationProcessing)
                {
                    this._deferCalibrationProcessing = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool HideCounterEdges
        {
            get => this._hideCounterEdges;
            set
            {
                if (value != this._hideCounterEdges)
                {
                    this._hideCounterEdges = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool DisableHighResolutionFiltering
        {
            get => this._disableHighResolutionFiltering;
            set
            {
                if (value != this._disableHighResolutionFiltering)
                {
                    this._disableHighResolutionFiltering = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool ToolsNonModal
        {
            get => this._toolsNonModal;
            set
            {
                if (value != this._toolsNonModal)
                {
                    this._toolsNonModal = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool EnhancedGraphics
        {
            get => this._enhancedGraphics;
            set
            {
                if (value != this._enhancedGraphics)
                {
                    this._enhancedGraphics = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool UseLowResolution
        {
            get => this._useLowResolution;
            set
            {
                if (value != this._useLowResolution)
                {
                    this._useLowResolution = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Has no clamping, so values outside any expected opacity range are stored as given.
        /// </summary>
        public int CounterOpacity
        {
            get => this._counterOpacity;
            set
            {
                // The int value is lifted to int? for the comparison and can never equal the null
                // entry, so the test only skips the update when value equals the current opacity:
                // 40 then 40 is skipped, 40 then 55 is stored and raised.
                if (!new int?[] { this._counterOpacity, (int?)null }.Contains(value))
                {
                    this._counterOpacity = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool UseActiveOpacityForDeselected
        {
            get => this._useActiveOpacityForDeselected;
            set
            {
                if (value != this.UseActiveOpacityForDeselected)
                {
                    this._useActiveOpacityForDeselected = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool DisableAutoTemplateVisibility
        {
            get => this._disableAutoTemplateVisibility;
            set
            {
                if (value != this._disableAutoTemplateVisibility)
                {
                    this._disableAutoTemplateVisibility = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// The uint is unsigned, so negative percentages cannot reach this setter.
        /// </summary>
        public uint UnselectedCounterOpacityPercent
        {
            get => this._unselectedCounterOpacityPercent;
            set
            {
                // Both sides are compared as double?, so current 50 becomes 50.0 and a new value
                // of 50 matches it and is skipped; the null entry never matches a uint.
                if (!new double?[] { (double)this._unselectedCounterOpacityPercent, (double?)null }.Contains(value))
                {
                    this._unselectedCounterOpacityPercent = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public Measurement SlabGridWidth
        {
            get => this._slabGridWidth;
            set
            {
                // Raises only when the != comparison on Measurement reports a difference.
                if (this.SlabGridWidth != value)
                {
                    this._slabGridWidth = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public Measurement SlabGridHeight
        {
            get => this._slabGridHeight;
            set
            {
                if (SlabGridHeight != value)
                {
                    this._slabGridHeight = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Has no backing field and reads SlabL.ExportDimensionChoices on every get.
        /// </summary>
        public List<string> ExportDimensionChoices { get => SlabL.ExportDimensionChoices; }

        /// <summary>
        /// Nothing here ties the value to ExportDimensionChoices, so any string is stored.
        /// </summary>
        public string ExportDimensions
        {
            get => this._exportDimensions;
            set
            {
                if (value != this.ExportDimensions)
                {
                    this._exportDimensions = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool UsePresentationImages
        {
            get => this._usePresentationImages;
            set
            {
                if (value != this.UsePresentationImages)
                {
                    this._usePresentationImages = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// The list is get-only but its contents can change, and selecting from it goes through
        /// SelectedMachine.
        /// </summary>
        public List<MachineComboBoxItem> Machines { get; } = new List<MachineComboBoxItem>();
        public MachineComboBoxItem SelectedMachine
        {
            get => myMachine;
            set
            {
                // Assigning null is ignored, so clearing the selection in the view keeps the
                // previously selected machine.
                if (value != null)
                {
                    myMachine = value;
                    this.RaisePropertyChanged();

                    // Runs after the notification on every non-null assignment, even when the same
                    // item is set again, because no equality check comes first.
                    this.configureScannerModel.UpdateConfigurationOnMachineSelected(this.myMachine.MachineConfig);
                }
            }
        }

        public string LocatorExportFile
        {
            get => this._locatorExportFile;
            set
            {
                if (value != this.LocatorExportFile)
                {
                    this._locatorExportFile = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        public bool IsPresentationEnabled { get; private set; } = System.Environment.OSVersion.Version.Major >= 6;  // We need this at least for Vista or we force it off on XP
        /// <summary>
        /// Reports the bitness of the operating system, not of the running process.
        /// </summary>
        public bool Is64Bit { get; private set; } = System.Environment.Is64BitOperatingSystem;
        /// <summary>
        /// A plain auto-property that SetupOnLaunchTab writes during construction; later
        /// assignments raise no PropertyChanged.
        /// </summary>
        public int SelectedTopTab { get; set; }
        public int SelectedSideTab { get; set; }

        public int selectedSideTab;

        public bool LayoutEnabled { get; private set; } = false;

        /// <summary>
        /// Raises PropertyChanged only when the flag flips.
        /// </summary>
        public bool Exiting
        {
            get => _Exiting;
            set
            {
                if (value != this._Exiting)
                {
                    _Exiting = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Takes 90 percent of the primary screen height and caps it at 1061, so a 1080-pixel
        /// screen gives 972 and a 1440-pixel screen gives 1296, which the cap turns into 1061.
        /// </summary>
        public int WindowHeight { get; } = (int)(System.Windows.SystemParameters.PrimaryScreenHeight * 0.9) > 1061 ? 1061 : (int)(System.Windows.SystemParameters.PrimaryScreenHeight * 0.9);

        /// <summary>
        /// Wraps a machine configuration for display in a combo box; the configuration can only be
        /// set through the constructor.
        /// </summary>
        public class MachineComboBoxItem
        {
            public MachineConfig MachineConfig { get; private set; }

            /// <summary>
            /// Uses the configuration's ToString and is null when the item was built with a null
            /// configuration.
            /// </summary>
            public string DisplayName => this.MachineConfig?.ToString();

            public MachineComboBoxItem(MachineConfig machineConfig)
            {
                this.MachineConfig = machineConfig;
            }
        }

        /// <summary>
        /// The underlying integers double as top tab indexes in SetupOnLaunchTab, where General
        /// maps to index 1.
        /// </summary>
        public enum SelectedTab
        {
            /// <summary>
            /// Means "no start tab" and leaves SelectedTopTab at its default.
            /// </summary>
            Null = 0,
            General = 1,
            Slab = 2,
            Browser = 3,
            QuickCalibration = 4,
            DXF = 5,
        }
    }
}
