using Microsoft.Win32;
using GarviZo;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Serialization;

namespace GarteLio.ViewModels
{
    /// <summary>
    /// Presents one calibration, or a set of them to pick from, and exposes its origin and offset
    /// as measurements for binding.
    /// </summary>
    public class CalibrationViewModel : Prism.Mvvm.BindableBase, INamedCollection
    {
        #region Fields
        GarteLio.GallevanDatabase.Calibration _calibration = null;
        readonly ObservableCollection<INamedCollection> _items = new ObservableCollection<INamedCollection>();
        public int totalSlabsEffected = 0;
        readonly List<INamedCollection> _calibrations;

        ICommand _activateSelectedCommand;
        ICommand _shiftOriginCommand;

        INamedCollection _selectedCalibration;
        readonly GarteLio.GallevanDatabase.GallevanDBDataContext _database;
        #endregion

        #region Properties
        public string Name { get; set; }
        public ObservableCollection<INamedCollection> Items { get => _items; }

        public GarteLio.GallevanDatabase.Calibration Calibration
        {
            get => _calibration;
            private set { _calibration = value; }
        }

        public int TotalSlabsEffected
        {
            get => totalSlabsEffected;
            set { totalSlabsEffected = value; }
        }

        public string TotalSlabsEffectedText
        {
            get => totalSlabsEffected.ToString();
        }

        public ICommand ActivateSelectedCommand
        {
            get => _activateSelectedCommand;
            private set { }
        }

        public string DisplayName
        {
            get => Name;
        }

        public bool DataSet { get => true; }

        public ICommand ShiftOriginCommand
        {
            get => _shiftOriginCommand;
            private set { }
        }

        /// <summary>
        /// Reads through Calibration, so this throws while Calibration is null, as it is after the
        /// list constructor.
        /// </summary>
        public Measurement OriginX => Calibration.LocalOrigin.X.MicronMeasurement();
        public Measurement OriginY => Calibration.LocalOrigin.Y.MicronMeasurement();

        public Measurement OffsetX
        {
            get => Calibration.Offset.X.MicronMeasurement();
            set { }
        }

        public Measurement OffsetY
        {
            get => Calibration.Offset.Y.MicronMeasurement();
            set { }
        }

        /// <summary>
        /// Sum of origin and offset per axis, e.g. an origin of 1000 plus an offset of 250 gives
        /// 1250 in the measurement's units.
        /// </summary>
        public Measurement PreviewResultOffsetX => (OriginX + OffsetX);
        public Measurement PreviewResultOffsetY => (OriginY + OffsetY);

        public List<INamedCollection> Calibrations => this._calibrations;

        /// <summary>
        /// Setting a single CalibrationViewModel adopts its calibration; any other value is cast to
        /// a list of calibrations, and a value of neither kind makes that cast throw.
        /// </summary>
        public INamedCollection SelectedCalibration
        {
            get => _selectedCalibration;
            set
            {
                _selectedCalibration = value;
                if (value is CalibrationViewModel)
                {
                    this.Calibration = ((CalibrationViewModel)value).Calibration;
                }
                else
                {
                    this.Calibration = _database.CreateCalibration();
                    // Single throws unless exactly one stored calibration has the new
                    // calibration's ID.
                    var parentCalibration = _database.Calibrations.Single(x => x.CalibrationID == this.Calibration.CalibrationID);
                    var parentDateUpdated = new List<DateTime?>() { (DateTime?)parentCalibration.Timestamp }.Max();

                    // Only calibrations whose stored row is marked Active are kept; each lookup is
                    // a Single query, so a missing ID throws here.
                    foreach (var calibration in ((List<GallevanDatabase.Calibration>)value).Where(X => _database.Calibrations.Single(Y => Y.CalibrationID == X.CalibrationID).Inactive == false).ToList())
                    {
                        if (calibration != null)
                        {
                            // Max over nullable dates ignores nulls, so a calibration with a null
                            // DateUpdated is only picked when the parent date is also null.
                            if (new DateTime?[] { (DateTime?)calibration.Timestamp, parentDateUpdated }.Max() == (DateTime?)calibration.Timestamp)
                            {
                                this.Calibration = calibration;
                            }
                            // Items added in this loop are removed again by ClearItems below, so
                            // Items is always empty once the setter returns.
                            _items.Add(new CalibrationViewModel(calibration, _database));

                        }
                    }
                }

                ClearItems();
                // The measurement properties read from Calibration, so they are re-raised after it
                // changes.
                RaiseMeasurementsChanged();
            }
        }
        #endregion

        #region Constructor
        public CalibrationViewModel(GarteLio.GallevanDatabase.Calibration calibration, GarteLio.GallevanDatabase.GallevanDBDataContext database)
        {
            _calibration = calibration;
            _database = database;
        }

        /// <summary>
        /// Leaves Calibration and the calibration list null, so the measurement getters and
        /// Calibrations cannot be used until SelectedCalibration is set.
        /// </summary>
        public CalibrationViewModel(List<GarteLio.GallevanDatabase.Calibration> calibrations, GarteLio.GallevanDatabase.GallevanDBDataContext database)
        {
            _database = database;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Refreshes every property derived from the calibration, so bound views show the new
        /// values together.
        /// </summary>
        private void OnCalibrationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("Calibration");
            RaiseMeasurementsChanged();
            RaisePropertyChanged("TotalSlabsEffectedText");
            RaisePropertyChanged("TotalSlabsEffected");
        }

        private void ClearItems()
        {
            _items.Clear();
        }

        private void RaiseMeasurementsChanged()
        {
            RaisePropertyChanged("OriginX");
            RaisePropertyChanged("OriginY");
            RaisePropertyChanged("OffsetX");
            RaisePropertyChanged("OffsetY");
            RaisePropertyChanged("PreviewResultOffsetX");
            RaisePropertyChanged("PreviewResultOffsetY");
        }
        #endregion
    }
}
