/*
 * Presents one database calibration for editing, or a node listing several to choose from, as a
 * bindable tree item. Origin and offset are stored in microns on the calibration and shown as
 * Measurement values, and setting an offset or a selection re-raises every derived measurement so
 * the previews follow. ActivateSelected makes the calibration the only active one of its
 * photostation, and ShiftOrigin folds the offset into the origin; both write through the shared
 * data context with SaveChanges. Changes made on the calibration entity come back through its
 * PropertyChanged event and are relayed as changes of this view model.
 */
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
    public class CalibrationViewModel : Prism.Mvvm.BindableBase, INamedCollection
    {
        #region Fields
        GarteLio.GallevanDatabase.Calibration _calibration = null;
        readonly ObservableCollection<INamedCollection> _items = new ObservableCollection<INamedCollection>();
        public int totalSlabsEffected = 0;
        /// <summary>
        /// Null for a view model built from a single calibration; filled only by the list
        /// constructor.
        /// </summary>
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
            private set { _activateSelectedCommand = value; }
        }

        public string DisplayName
        {
            get => Name;
        }

        public bool DataSet { get => true; }

        public ICommand ShiftOriginCommand
        {
            get => _shiftOriginCommand;
            private set { _shiftOriginCommand = value; }
        }

        public Measurement OriginX => Calibration.LocalOrigin.X.MicronMeasurement();
        public Measurement OriginY => Calibration.LocalOrigin.Y.MicronMeasurement();

        /// <summary>
        /// The offset is kept in microns; a new offset refreshes the previews.
        /// </summary>
        public Measurement OffsetX
        {
            get => Calibration.Offset.X.MicronMeasurement();
            set
            {
                Calibration.Offset = new System.Drawing.PointF(ToMicrons(value), Calibration.Offset.Y);
                RaiseMeasurementsChanged();
            }
        }
        public Measurement OffsetY
        {
            get => Calibration.Offset.Y.MicronMeasurement();
            set
            {
                Calibration.Offset = new System.Drawing.PointF(Calibration.Offset.X, ToMicrons(value));
                RaiseMeasurementsChanged();
            }
        }

        /// <summary>
        /// Casts to millimetres and multiplies the Datum by 1000, so 2.5 mm becomes 2500 microns,
        /// the unit the calibration stores.
        /// </summary>
        private static float ToMicrons(Measurement value)
        {
            return (float)(((GarviZo.Unit.Millimeter)value).Datum * 1000);
        }

        /// <summary>
        /// The origin ShiftOrigin would produce: with origin X 1000 µm and offset X 250 µm, the
        /// preview is 1250 µm.
        /// </summary>
        public Measurement PreviewResultOffsetX => (OriginX + OffsetX);
        public Measurement PreviewResultOffsetY => (OriginY + OffsetY);

        public List<INamedCollection> Calibrations => this._calibrations;

        /// <summary>
        /// Setting a single CalibrationViewModel adopts its calibration and null clears it; any other
        /// node offers the calibrations of its CalibrationViewModel items.
        /// </summary>
        public INamedCollection SelectedCalibration
        {
            get => _selectedCalibration;
            set
            {
                _selectedCalibration = value;
                // Casting null is allowed and the null-conditional yields null, so a null
                // selection clears Calibration.
                if (value is CalibrationViewModel || null == value)
                {
                    this.Calibration = ((CalibrationViewModel)value)?.Calibration;
                }
                else
                {
                    // A fresh calibration from the context is looked up again by its ID. Single
                    // throws unless exactly one row matches, and the timestamp of that row becomes
                    // the reference date.
                    this.Calibration = _database.CreateCalibration();
                    var parentCalibration = _database.Calibrations.Single(x => x.CalibrationID == this.Calibration.CalibrationID);
                    // Max over the one-element list is just that timestamp as a nullable value.
                    var parentDateUpdated = new List<DateTime?>() { (DateTime?)parentCalibration.Timestamp }.Max();

                    // Each child calibration is re-read from the context by ID, again with Single,
                    // to keep only those not marked Inactive.
                    foreach (var calibration in value.Items.OfType<CalibrationViewModel>().Select(item => item.Calibration).Where(X => _database.Calibrations.Single(Y => Y.CalibrationID == X.CalibrationID).Inactive == false).ToList())
                    {
                        if (calibration != null)
                        {
                            // The Max equals the child's timestamp when the child is not older
                            // than the reference date, and then the child is adopted. The
                            // reference date is never updated, so the last such child in the list
                            // wins, not the newest.
                            if (new DateTime?[] { (DateTime?)calibration.Timestamp, parentDateUpdated }.Max() == (DateTime?)calibration.Timestamp)
                            {
                                this.Calibration = calibration;
                            }
                            _items.Add(new CalibrationViewModel(calibration, _database));

                        }
                    }
                }

                // Runs for both branches, so Items is empty after every assignment, including the
                // view models added just above.
                ClearItems();
                RaisePropertyChanged("Calibration");
                RaiseMeasurementsChanged();
            }
        }
        #endregion

        #region Constructor
        public CalibrationViewModel(GarteLio.GallevanDatabase.Calibration calibration, GarteLio.GallevanDatabase.GallevanDBDataContext database)
        {
            _calibration = calibration;
            _database = database;
            Name = calibration?.Name;
            if (null != calibration)
                calibration.PropertyChanged += OnCalibrationPropertyChanged;
            ActivateSelectedCommand = new Prism.Commands.DelegateCommand(ActivateSelected);
            ShiftOriginCommand = new Prism.Commands.DelegateCommand(ShiftOrigin);
        }
        /// <summary>
        /// One view model per calibration to pick from. Calibration stays null, so the measurement
        /// getters cannot be used until SelectedCalibration is set.
        /// </summary>
        public CalibrationViewModel(List<GarteLio.GallevanDatabase.Calibration> calibrations, GarteLio.GallevanDatabase.GallevanDBDataContext database)
            : this((GarteLio.GallevanDatabase.Calibration)null, database)
        {
            // Each calibration is wrapped with the same data context; a null list makes Select
            // throw ArgumentNullException.
            _calibrations = calibrations.Select(calibration => (INamedCollection)new CalibrationViewModel(calibration, database)).ToList();
        }
        #endregion

        #region Private Methods
        private void OnCalibrationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("Calibration");
            RaiseMeasurementsChanged();
            RaisePropertyChanged("TotalSlabsEffectedText");
            RaisePropertyChanged("TotalSlabsEffected");
        }

        /// <summary>
        /// The calibration becomes the active one of its photostation: the others of that
        /// photostation are made inactive.
        /// </summary>
        private void ActivateSelected()
        {
            // Every other calibration of the same photostation is marked inactive in the context.
            // One SaveChanges then writes these flags together with this calibration's
            // reactivation. A null Calibration throws here.
            foreach (var other in _database.Calibrations.Where(c => c.PhotostationUID == Calibration.PhotostationUID && c.CalibrationID != Calibration.CalibrationID))
                other.Inactive = true;
            Calibration.Inactive = false;
            _database.SaveChanges();
            RaisePropertyChanged("Calibration");
        }

        /// <summary>
        /// The offset moves the origin: the origin takes the previewed result and the offset goes
        /// back to zero; the slabs of the calibration are the ones affected.
        /// </summary>
        private void ShiftOrigin()
        {
            // The origin is updated before the offset is reset, since the new origin reads the old
            // offset. For example, origin (1000, 500) plus offset (250, -100) becomes (1250, 400),
            // with the offset set to (0, 0).
            Calibration.LocalOrigin = new System.Drawing.PointF(Calibration.LocalOrigin.X + Calibration.Offset.X, Calibration.LocalOrigin.Y + Calibration.Offset.Y);
            Calibration.Offset = System.Drawing.PointF.Empty;
            // The slab count of this calibration, or 0 when the Slabs collection is null.
            TotalSlabsEffected = Calibration.Slabs?.Count ?? 0;
            _database.SaveChanges();
            // Called directly to raise Calibration, all the measurements and both slab-count
            // properties at once, since the TotalSlabsEffected setter raises nothing.
            OnCalibrationPropertyChanged(this, new PropertyChangedEventArgs("LocalOrigin"));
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
