using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;
using GarviZo.Unit;
using GarteLio.GallevanDatabase.DXF;
using static System.Collections.Specialized.BitVector32;

namespace GarteLio.GallevanDatabase
{
    [Table("MachineConfig")]
    public class MachineConfig : BindableBase
    {
        
        public MachineConfig()
        {
        }

        [Key]
        public Guid MachineConfigID { get; set; } = Guid.NewGuid();

        [Required]
        [StringLength(32)]
        public string ID { get; set; }

        #region Settings
        /// <summary>
        /// Holds the JSON form of DXFSettings, which is written by DXFSettings_PropertyChanged.
        /// </summary>
        public string DXFConfig { get; set; }

        [NotMapped]
        public DXFOutputSettings DXFSettings
        {
            get => _DXFSettings;
            set
            {
                if (_DXFSettings != null) _DXFSettings.PropertyChanged -= DXFSettings_PropertyChanged;
                SetProperty(ref _DXFSettings, value);
                if (_DXFSettings != null)
                {
                    _DXFSettings.PropertyChanged += DXFSettings_PropertyChanged;
                    DXFConfig = JsonConvert.SerializeObject(_DXFSettings);
                }
            }
        }
        private DXFOutputSettings _DXFSettings;
        /// <summary>
        /// Writes the current settings back into DXFConfig whenever they change, then raises
        /// DXFSettings so bindings on the whole object refresh.
        /// </summary>
        private void DXFSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Serialize the settings and save these to the config
            DXFConfig = JsonConvert.SerializeObject(DXFSettings);

            // Notify changed
            RaisePropertyChanged("DXFSettings");
        }
        
        /// <summary>
        /// Holds the XML text produced by ControlSettings.XML.
        /// </summary>
        public string ControlConfig { get; set; }

        [NotMapped]
        public MachineControlSettings ControlSettings
        {
            get => _ControlSettings;
            set
            {
                if (_ControlSettings != null) _ControlSettings.PropertyChanged -= ControlSettings_PropertyChanged;
                SetProperty(ref _ControlSettings, value);
                if (_ControlSettings != null)
                {
                    _ControlSettings.PropertyChanged += ControlSettings_PropertyChanged;
                    ControlConfig = _ControlSettings.XML;
                }
            }
        }
        private MachineControlSettings _ControlSettings;

        /// <summary>
        /// Keeps ControlConfig in step with the settings object so the stored text matches what is
        /// shown.
        /// </summary>
        private void ControlSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Serialize the settings and save these to the config
            ControlConfig = ControlSettings.XML;
            
            // Notify changed
            RaisePropertyChanged("ControlSettings");
        }

        public virtual ObservableCollection<Photostation> Photostations { get; set; }

        /// <summary>
        /// Alias for ID, so setting Name changes ID and is bound by its 32-character limit.
        /// </summary>
        [NotMapped]
        public string Name { get => ID; set => ID = value; }

        /// <summary>
        /// Always true, whatever ControlSettings.HasCamera holds.
        /// </summary>
        [NotMapped]
        public bool HasCamera { get => true; }

        /// <summary>
        /// The product the machine is, as the preferences show it: another alias for ID.
        /// </summary>
        [NotMapped]
        public string ProductName { get => ID; set => ID = value; }

        /// <summary>
        /// The kind of machine (GarteLio.Systems.Machine.MachineType) the preferences sort the
        /// records by. The table has no column for it: it lives in memory only, a cutter until set.
        /// </summary>
        [NotMapped]
        public byte RecordType { get; set; }

        // What the machine set-up screens read of a machine. The table has no columns for these: they live in memory
        // only.

        /// <summary>
        /// The machine's program folder; null when it has none.
        /// </summary>
        [NotMapped]
        public string Path { get; set; }

        /// <summary>
        /// The machine origin, in millimetres.
        /// </summary>
        [NotMapped]
        public decimal OriginXMillimeter { get => _OriginXMillimeter; set => SetProperty(ref _OriginXMillimeter, value); }
        private decimal _OriginXMillimeter;

        [NotMapped]
        public decimal OriginYMillimeter { get => _OriginYMillimeter; set => SetProperty(ref _OriginYMillimeter, value); }
        private decimal _OriginYMillimeter;

        /// <summary>
        /// The size of a camera sensor pixel, in micrometres.
        /// </summary>
        [NotMapped]
        public double CameraSensorMicrometersPerPixelDimension { get; set; }

        [NotMapped]
        public Guid UID => MachineConfigID;

        /// <summary>
        /// The camera as the machine set-up screens record it: which device, its sensor in pixels and the size of a
        /// sensor pixel in micrometres.
        /// </summary>
        [NotMapped]
        public string CameraDeviceID { get; set; }
        [NotMapped]
        public int CameraSensorPixelHeight { get; set; }
        [NotMapped]
        public int CameraSensorPixelWidth { get; set; }
        [NotMapped]
        public double CameraSensorMicrometersPixelHeight { get; set; }
        [NotMapped]
        public double CameraSensorMicrometersPixelWidth { get; set; }

        /// <summary>
        /// The micrometres of one sensor pixel: the pixel size above.
        /// </summary>
        [NotMapped]
        public double CameraSensorMicrometersPerPixel => CameraSensorMicrometersPerPixelDimension;

        [NotMapped]
        public string Make { get; set; }
        [NotMapped]
        public string Model { get; set; }

        /// <summary>
        /// The machine's calibrations: those of its photostations until the set-up screens change the list.
        /// </summary>
        [NotMapped]
        public ObservableCollection<Calibration> Calibrations
        {
            get => _Calibrations ??= new ObservableCollection<Calibration>(Photostations?.SelectMany(photostation => photostation.GetCalibrations()) ?? Enumerable.Empty<Calibration>());
            set => SetProperty(ref _Calibrations, value);
        }
        private ObservableCollection<Calibration> _Calibrations;

        public IEnumerable<Calibration> GetCalibrations()
        {
            return Calibrations;
        }

        /// <summary>
        /// The slabs taken on this machine with any of its calibrations.
        /// </summary>
        [NotMapped]
        public IEnumerable<Slab> Runs => Calibrations.SelectMany(calibration => calibration.Slabs ?? Enumerable.Empty<Slab>());

        /// <summary>
        /// The first slab taken with the calibration given; null when there is none.
        /// </summary>
        public Slab FirstCalibration(Guid calibrationUID)
        {
            return Runs.FirstOrDefault(run => run.CalibrationUID == calibrationUID);
        }

        /// <summary>
        /// Drops the origin shift previewed on the calibration, once it has been applied.
        /// </summary>
        public void UndoCalibration(Calibration calibration)
        {
            calibration.Offset = System.Drawing.PointF.Empty;
        }

        #endregion
    }
}
