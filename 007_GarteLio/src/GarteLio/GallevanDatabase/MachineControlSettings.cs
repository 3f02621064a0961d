/*
 * Holds a machine controller's output settings as bindable properties and turns them into two
 * derived forms: a comma-separated option string and an XML text made by XmlSerializer. Each
 * constructor subscribes the instance to its own PropertyChanged, so a change to any setting also
 * raises change notices for Options and XML. The string constructor reads that XML back through
 * FromXML and copies the persisted fields across. The polishing-machine fields are ignored by both
 * XML and JSON serialization, so they live only in memory.
 */
using Newtonsoft.Json;
using GarviZo.Unit;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace GarteLio.GallevanDatabase
{
    public class MachineControlSettings : BindableBase
    {
        public ControlTypes ControlType
        {
            get => _ControlType;
            set => SetProperty(ref _ControlType, value);
        }
        private ControlTypes _ControlType;

        public UnitsType Units
        {
            get => _Units;
            set => SetProperty(ref _Units, value);
        }
        private UnitsType _Units;

        public bool TransformGeometry { get => _TransformGeometry; set => SetProperty(ref _TransformGeometry, value); }
        private bool _TransformGeometry = true;

        public bool AbsoluteArcCenter { get => _AbsoluteArcCenter; set => SetProperty(ref _AbsoluteArcCenter, value); }
        private bool _AbsoluteArcCenter = true;

        public string CuttingStartCode { get => _CuttingStartCode; set => SetProperty(ref _CuttingStartCode, value); }
        private string _CuttingStartCode;


        public string CuttingEndCode { get => _CuttingEndCode; set => SetProperty(ref _CuttingEndCode, value); }
        private string _CuttingEndCode;
 

        public List<string> TransformNeutralCodes { get => _TransformNeutralCodes; set => SetProperty(ref _TransformNeutralCodes, value); }
        private List<string> _TransformNeutralCodes;

        public bool HasCamera { get => _HasCamera; set => SetProperty(ref _HasCamera, value); }
        private bool _HasCamera = true;

        // The polishing machine's (MPG) settings the Locator's program backup writes; not stored with the settings.

        /// <summary>
        /// The program the polishing machine runs.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public MPGProgram MPGProgram { get; set; }

        /// <summary>
        /// Whether the machine moves in axis mode (G00 rather than G08).
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public bool AxisMode { get; set; }

        [XmlIgnore, JsonIgnore]
        public double PolishingSpeed { get; set; }

        [XmlIgnore, JsonIgnore]
        public ZENTAREN.ToolTypes ToolType { get; set; }

        [XmlIgnore, JsonIgnore]
        public int ToolNumber { get; set; }

        /// <summary>
        /// The polishing tool's name; none when empty.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public string Polishtool { get; set; }

        /// <summary>
        /// The parameter registers the machine records its travelled distance and tool force in.
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public int RecordDistance { get; set; }

        [XmlIgnore, JsonIgnore]
        public int RecordForce { get; set; }

        /// <summary>
        /// Sets the defaults: user-defined control, metric units, camera, transformed geometry and
        /// absolute arc centres; the backing fields are set directly, so no change notices are
        /// raised before the handler is attached.
        /// </summary>
        public MachineControlSettings()
        {
            _ControlType = ControlTypes.UserDefined;
            _Units = UnitsType.Metric;
            _HasCamera = true;
            _TransformGeometry = true;
            _AbsoluteArcCenter = true;
            PropertyChanged += ControlSettings_PropertyChanged;
        }

        private void ControlSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Raising Options and XML below re-enters this handler; returning on those two names
            // stops it from recursing without end.
            if (e.PropertyName == "Options" || e.PropertyName == "XML") return;
            RaisePropertyChanged("Options");
            RaisePropertyChanged("XML");
        }

        public MachineControlSettings(string source)
        {
            // Deserializes into a temporary instance and copies its persisted fields into the
            // backing fields, so no change notices fire during construction; the MPG fields are
            // not copied and keep their defaults. Malformed XML makes the serializer throw.
            MachineControlSettings s = FromXML(source);
            _ControlType = s.ControlType;
            _Units = s.Units;
            _TransformGeometry = s.TransformGeometry;
            _AbsoluteArcCenter = s.AbsoluteArcCenter;
            _CuttingStartCode = s.CuttingStartCode;
            _CuttingEndCode = s.CuttingEndCode;
            _TransformNeutralCodes = s.TransformNeutralCodes;
            _HasCamera = s.HasCamera;

            PropertyChanged += ControlSettings_PropertyChanged;
        }

        public static MachineControlSettings FromXML(string value)
        {
            // ASCIIEncoding.UTF8 is the inherited Encoding.UTF8, so the text is turned into UTF-8
            // bytes; a null value throws here.
            MemoryStream m = new MemoryStream(ASCIIEncoding.UTF8.GetBytes(value));
            XmlSerializer Formatter = new XmlSerializer(typeof(MachineControlSettings));
            return (MachineControlSettings)Formatter.Deserialize(m);
        }

        /// <summary>
        /// Worked cases: transform on, camera on and codes ["G41"] give "transform,camera,g41";
        /// transform off, absolute arc centre on, camera off and no codes give "abs".
        /// </summary>
        public string Options
        {
            get
            {
                List<string> options = new List<string>();
                if (TransformGeometry)
                {
                    options.Add("transform");
                }
                // The absolute arc flag is listed only when geometry is not transformed, so with
                // TransformGeometry true it has no effect on the string.
                if (!TransformGeometry && AbsoluteArcCenter)
                {
                    options.Add("abs");
                }
                if (HasCamera)
                {
                    options.Add("camera");
                }
                if (TransformNeutralCodes != null)
                {
                    TransformNeutralCodes.ForEach(code => options.Add(code.ToLower()));
                }
                return string.Join(",", options);
            }
        }

        /// <summary>
        /// Serializes the current instance in the form FromXML reads, so the text round-trips
        /// through the string constructor for the fields that constructor copies.
        /// </summary>
        [XmlIgnore]
        public string XML
        {
            get
            {
                string retVal = "";

                MemoryStream OutputValuesStream = new MemoryStream();
                XmlSerializer xsSettings = new XmlSerializer(typeof(MachineControlSettings));
                xsSettings.Serialize(OutputValuesStream, this);
                // Serialize leaves the stream at its end; without rewinding, ReadToEnd would
                // return an empty string.
                OutputValuesStream.Position = 0;
                using (var sr = new StreamReader(OutputValuesStream))
                {
                    retVal = sr.ReadToEnd();
                }
                return retVal;
            }
        }
    }

    /// <summary>
    /// A program of the polishing machine: its file name and description.
    /// </summary>
    public class MPGProgram
    {
        public string FileName { get; set; }

        public string Description { get; set; }
    }
}
