using GarviZo;
using Prism.Mvvm;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Collections.ObjectModel;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// Class that holds photostation name and settings string.
    /// </summary>
    public class Photostation : BindableBase
    {
        public Photostation()
        { }

        /// <summary>
        /// Table index for photostation table.
        /// </summary>
        public Guid PhotostationID { get; set; }

        /// <summary>
        /// Name used for storage and display in UI.
        /// </summary>
        [Required]
        [StringLength(32)]
        public string Name { get; set; }

        /// <summary>
        /// Photostation settings encoded as a JSON string.  Decodes into a PhotostationParameters structure.
        /// </summary>
        public string Settings { get; set; }

        /// <summary>
        /// The value is assigned by the database on insert, so any value set before saving is not
        /// used.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int BarcodeID { get; set; }

        /// <summary>
        /// Photostation settings object decoded from the Settings string.
        /// </summary>
        [NotMapped]
        public PhotostationParameters Parameters { get; private set; }

        private void decodeSettings()
        {
            // TypeNameHandling.Auto writes and reads "$type" hints so that derived types of
            // declared members round-trip. encodeSettings must use the same setting.
            Parameters = Newtonsoft.Json.JsonConvert.DeserializeObject<PhotostationParameters>(Settings, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        private void encodeSettings()
        {
            Settings = Newtonsoft.Json.JsonConvert.SerializeObject(Parameters, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto
            });
        }

        private void Parameters_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Keeps Settings in sync so that any change inside Parameters is persisted on the next
            // save.
            encodeSettings();
        }

        private void makePropertyChangeReceivers()
        {
            // Parameters is null until decoded; without this guard the subscription would throw.
            if (Parameters != null)
            {
                Parameters.PropertyChanged += Parameters_PropertyChanged;
            }
        }

        /// <summary>
        /// Gets or sets the dot spacing as a measurement object.
        /// </summary>
        [NotMapped]
        public GarviZo.Measurement DotSpacingMeasurement
        {
            get
            {
                PhotostationParameters parameters;
                try
                {
                    // Deserializes Settings without TypeNameHandling, unlike decodeSettings, and
                    // does not read or update the Parameters property.
                    parameters = Newtonsoft.Json.JsonConvert.DeserializeObject<PhotostationParameters>(Settings);
                    var m = new GarviZo.Measurement();
                    m.Value = new GarviZo.Unit.Millimeter(parameters.DotSpacing);
                    return m;
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e);
                    // A null or malformed Settings string ends here, so callers get null rather
                    // than an exception.
                    return null;
                }
            }
            set
            {
                // Throws if Settings is null or unparsable, since parameters is used without a null
                // check.
                var parameters = Newtonsoft.Json.JsonConvert.DeserializeObject<PhotostationParameters>(Settings);
                // The spacing is stored in millimetres, narrowed to float.
                parameters.DotSpacing = (float)(double)(GarviZo.Unit.Millimeter)value;

                // Rewrites the whole Settings string from the decoded object; Parameters is left
                // unchanged and may differ from Settings afterwards.
                Settings = Newtonsoft.Json.JsonConvert.SerializeObject(parameters);
            }
        }

        /// <summary>
        /// Picks the oldest applied Background calibration, because OrderBy is ascending. Returns
        /// null when none match, and throws if Calibrations is null.
        /// </summary>
        public Calibration BackgroundCalibration => Calibrations.Where(calibration => calibration.TargetType == Calibration.targetTypes.Background).OrderBy(calibration => calibration.Timestamp).FirstOrDefault();

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Gets or sets the associated Machine Config UID.
        /// </summary>
        public Guid MachineConfigUID { get; set; }

        /// <summary>
        /// The photostation's ID, as the machine set-up screens name it (not a column of its own).
        /// </summary>
        [NotMapped]
        public Guid UID => PhotostationID;

        // What the machine set-up screens set on a new photostation. The table has no columns for these: they live in
        // memory only.

        /// <summary>
        /// The size of the station, in millimetres.
        /// </summary>
        [NotMapped]
        public decimal WidthMillimeter { get; set; }
        [NotMapped]
        public decimal HeightMillimeter { get; set; }

        /// <summary>
        /// The station's offset from the machine origin, in millimetres.
        /// </summary>
        [NotMapped]
        public decimal OffsetX { get; set; }
        [NotMapped]
        public decimal OffsetY { get; set; }

        [NotMapped]
        public int PreferredHistorySamples { get; set; }

        /// <summary>
        /// The station's image and the transform from its pixels to millimetres.
        /// </summary>
        [NotMapped]
        public byte[] Image { get; set; }
        [NotMapped]
        public System.Windows.Media.Matrix ImageTransform { get; set; }

        /// <summary>
        /// The station's calibrations; none when they are not loaded.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Calibration> GetCalibrations()
        {
            return Calibrations ?? Enumerable.Empty<Calibration>();
        }

        /// <summary>
        /// Gets or sets the associated database Calibration entries.
        /// </summary>
        public virtual ObservableCollection<Calibration> Calibrations { get; set; }

        /// <summary>
        /// Gets or sets the associated machine configuration object.
        /// </summary>
        [ForeignKey("MachineConfigUID")]
        public virtual MachineConfig MachineConfig { get; set; }
    }
}
