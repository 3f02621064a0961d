/*
 * Holds the settings of one camera as a bindable object. Each property setter stores its value and
 * raises PropertyChanged with that property's name, so bound views refresh. The calibration, the
 * label and the value kept by SetOrdinal are not public read/write properties, so XmlSerializer
 * leaves them out of the XML.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace CameraSettings
{
    internal class CameraSetting : INotifyPropertyChanged
    {
        #region Fields

        bool _enabled;
        int _ordinalValue;
        string _camera;
        string _name;
        GarteLio.CalibrationData2 _calibration;
        string _label;
        int _thresholdTolerance;
        int _ordinal;
        string _referenceImageDate;

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the null-conditional call does nothing. Setters raise the event
            // even when the new value equals the old one.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Properties

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        /// <summary>
        /// _ordinalValue is separate from _ordinal, which backs Ordinal, so SetOrdinal and the
        /// Ordinal property never see each other's values.
        /// </summary>
        public void SetOrdinal(int ordinal)
        {
            _ordinalValue = ordinal;
        }

        public int GetOrdinal()
        {
            return _ordinalValue;
        }

        public string Camera
        {
            get => _camera;
            set
            {
                _camera = value;
                OnPropertyChanged("Camera");
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// XmlIgnore makes XmlSerializer skip the calibration, so a deserialized setting has
        /// Calibration null until it is assigned.
        /// </summary>
        [XmlIgnore]
        public GarteLio.CalibrationData2 Calibration
        {
            get => _calibration;
            set
            {
                _calibration = value;
                OnPropertyChanged("Calibration");
            }
        }

        public string ReadDisplayLabel()
        {
            return _label;
        }

        /// <summary>
        /// Stores the label that ReadDisplayLabel returns. The notification is raised under
        /// DisplayName, whose getter returns Name.
        /// </summary>
        public void ApplyCameraLabel(string label)
        {
            _label = label;
            OnPropertyChanged("DisplayName");
        }

        /// <summary>
        /// Get-only, so it is not serialized. The Name setter raises only "Name", so DisplayName's
        /// own change is raised only from ApplyCameraLabel.
        /// </summary>
        public string DisplayName
        {
            get => Name;
        }

        public int ThresholdTolerance
        {
            get => _thresholdTolerance;
            set
            {
                _thresholdTolerance = value;
                OnPropertyChanged("ThresholdTolerance");
            }
        }

        public int Ordinal
        {
            get => _ordinal;
            set
            {
                _ordinal = value;
                OnPropertyChanged("Ordinal");
            }
        }

        public string ReferenceImageDate
        {
            get => _referenceImageDate;
            set
            {
                _referenceImageDate = value;
                OnPropertyChanged("ReferenceImageDate");
            }
        }

        #endregion

        public CameraSetting()
        {
        }
    }
}
