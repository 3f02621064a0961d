/*
 * Shows one calibration, or a set of calibrations, as a named node whose Items are
 * per-photostation view models built from the setup photostations and the database's photostation
 * rows. For a single calibration, any calibration change refreshes every bound property. Any item
 * change re-checks which items stay selectable and copies an item's slab count into
 * TotalSlabsEffected. ShiftOriginCommand moves the machine origin onto the current offsets. For a
 * set, there is one group node per photostation of the first calibration, followed by one group
 * node for the whole set.
 */
using GarviZo;
using GarviZo.Unit;
using Prism.Commands;
using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace GarteLio.ViewModels
{
    using Calibration = GarteLio.GallevanDatabase.Calibration;

    public class CalibrationSetupViewModel : BindableBase, INamedCollection
    {
        /// <summary>
        /// Items follow the order of Calibration.SetupPhotostations, and the shift command depends
        /// on that index match. Each photostation row is looked up with First, so a setup
        /// photostation without a matching row throws here.
        /// </summary>
        public CalibrationSetupViewModel(Calibration calibration, GallevanDBDataContext database)
        {

            Name = calibration.Name;
            Calibration = calibration;
            Items = new ObservableCollection<INamedCollection>(Calibration.SetupPhotostations.Select(x => new PhotostationSetupViewModel(database.Photostations.First(db => db.PhotostationID == x.PhotostationUID))
            {
                TotalSlabsEffected = x.SlabsEffected
            }).ToList());
            // A null property name tells WPF bindings that every property may have changed, so
            // offsets, origins and previews all refresh.
            Calibration.PropertyChanged += (sender, e) => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(null));

            foreach (var item in Items)
            {
                item.PropertyChanged += Item_PropertyChanged;
            }

            // Set through the field so that construction raises no notification.
            totalSlabsEffected = Calibration.TotalSlabsEffected;

            // Without a Path the command only copies the offsets into the machine origin; with
            // one, it also moves the offsets and reapplies them.
            if (Calibration.MachineConfig.Path == null)
            {
                ShiftOriginCommand = new DelegateCommand(() =>
                {
                    Calibration.MachineConfig.OriginXMillimeter = Calibration.OffsetX;
                    Calibration.MachineConfig.OriginYMillimeter = Calibration.OffsetY;
                });
            }
            else
            {
                ShiftOriginCommand = new DelegateCommand(() =>
                {
                    var originX = Calibration.OffsetX;
                    var originY = Calibration.OffsetY;

                    // Each offset becomes twice itself minus the old origin, as
                    // PreviewResultOffsetX/Y show beforehand: OffsetX 5 with OriginX 2 gives
                    // OffsetX 8, then OriginX 5.
                    Calibration.OffsetX = Calibration.OffsetX + (originX - Calibration.MachineConfig.OriginXMillimeter);
                    Calibration.OffsetY = Calibration.OffsetY + (originY - Calibration.MachineConfig.OriginYMillimeter);

                    Calibration.MachineConfig.OriginXMillimeter = originX;
                    Calibration.MachineConfig.OriginYMillimeter = originY;
                    database.ApplyCalibration(Calibration);
                    
                    // Copies the reapplied setup offsets back to the items by index, cast to int.
                    for (int i = 0; i < Items.Count; i++)
                    {
                        ((PhotostationSetupViewModel)Items[i]).OffsetX = (int)Calibration.SetupPhotostations[i].OffsetX;
                        ((PhotostationSetupViewModel)Items[i]).OffsetY = (int)Calibration.SetupPhotostations[i].OffsetY;
                    }
                });
            }
        }

        /// <summary>
        /// An empty list throws at calibrations[0]. This constructor sets neither Calibration nor
        /// ShiftOriginCommand and subscribes to no item changes.
        /// </summary>
        public CalibrationSetupViewModel(List<Calibration> calibrations, GallevanDBDataContext database)
        {
            var first = calibrations[0];

            Name = first.Name;

            Items = new ObservableCollection<INamedCollection>(first.SetupPhotostations.Select(photostation =>
            {
                // Makes one item per calibration that also has this photostation. instances is
                // never empty, because the first calibration always contributes.
                List<PhotostationSetupViewModel> instances = calibrations.Select(x =>
                {
                    var testphotostation = x.SetupPhotostations.FirstOrDefault(p => p.PhotostationUID == photostation.PhotostationUID);
                    if (testphotostation == null)
                        return null;
                    else
                        return new PhotostationSetupViewModel(database.Photostations.First(db => db.PhotostationID == photostation.PhotostationUID))
                        {
                            TotalSlabsEffected = testphotostation.SlabsEffected,
                            SelectableWithoutUpdate = false
                        };
                }).Where(x => x != null).ToList();

                var result = new GroupPhotostationSetupViewModel(instances[0].Photostation);
                foreach (var item in instances)
                {
                    result.AddPhotostation(item);
                }

                return result;
            }).ToList());

            Items.Add(new GroupCalibrationSetupViewModel(calibrations, database));
        }

        /// <summary>
        /// If every item is selected, or there are no items, nothing changes. Otherwise Selectable
        /// follows IsSelected: with three items and one selected, only that one stays Selectable,
        /// and with none selected, all three become unselectable.
        /// </summary>
        void DisableEnableSelectable()
        {
            var selectedList = Items.Where(x => ((PhotostationSetupViewModel)x).IsSelected).ToList();

            if (selectedList.Count == Items.Count)
            {
                return;
            }

            foreach (var item in Items)
            {
                ((PhotostationSetupViewModel)item).Selectable = selectedList.Contains(item);
            }
        }

        /// <summary>
        /// For TotalSlabsEffected, the sender's count replaces the total rather than adding to it,
        /// so the last item to change wins.
        /// </summary>
        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DisableEnableSelectable();
            if (e.PropertyName == "TotalSlabsEffected")
            {
                TotalSlabsEffected = ((PhotostationSetupViewModel)sender).TotalSlabsEffected;
            }
        }

        public string Name { get; set; }
        public Measurement PixelSize => Calibration.MachineConfig.CameraSensorMicrometersPerPixelDimension.mm();
        public ObservableCollection<INamedCollection> Items { get; }
        public Calibration Calibration { get; private set; }
        public int TotalSlabsEffected
        {
            get => totalSlabsEffected;
            set
            {
                if (SetProperty(ref totalSlabsEffected, value))
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(TotalSlabsEffectedText)));
            }
        }

        /// <summary>
        /// A count of zero or less shows Ready; a positive count is formatted with group
        /// separators.
        /// </summary>
        public string TotalSlabsEffectedText => (TotalSlabsEffected > 0 ? $"{TotalSlabsEffected:##,##0SE}" : "Ready");
        public ICommand ActivateSelectedCommand { get; private set; }
        public string DisplayName => Name;
        public bool DataSet => true;
        public ICommand ShiftOriginCommand { get; private set; }
        public Measurement OriginX => Calibration.MachineConfig.OriginXMillimeter.dimension(Millimeter);
        public Measurement OriginY => Calibration.MachineConfig.OriginYMillimeter.dimension(Millimeter);

        /// <summary>
        /// Reads the stored decimal as millimetres; writes the measurement's Value back as a
        /// decimal.
        /// </summary>
        public Measurement OffsetX
        {
            get => Calibration.OffsetX.dimension(Millimeter);
            set => Calibration.OffsetX = (decimal)value.Value;
        }

        public Measurement OffsetY
        {
            get => Calibration.OffsetY.dimension(Millimeter);
            set => Calibration.OffsetY = (decimal)value.Value;
        }

        /// <summary>
        /// Shows what ShiftOriginCommand will set OffsetX to when Path is set: OffsetX 5 and
        /// OriginX 2 preview as 8.
        /// </summary>
        public Measurement PreviewResultOffsetX => (Calibration.OffsetX + (Calibration.OffsetX - Calibration.MachineConfig.OriginXMillimeter)).dimension(Millimeter);

        public Measurement PreviewResultOffsetY => (Calibration.OffsetY + (Calibration.OffsetY - Calibration.MachineConfig.OriginYMillimeter)).dimension(Millimeter);
        public int totalSlabsEffected;
        private INamedCollection selectedCalibration;

        private readonly List<INamedCollection> calibrations;

        public List<INamedCollection> Calibrations => calibrations;

        public INamedCollection SelectedCalibration
        {
            get => selectedCalibration;
            set => SetProperty(ref selectedCalibration, value);
        }

        /// <summary>
        /// Unit handed to dimension to turn the decimal millimetre values above into Measurements.
        /// </summary>
        static Millimeter Millimeter = 0.mm().dimension();
    }
}
