using GarviZo.Unit;
using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace GarteLio.ViewModels
{
    using Calibration = GarteLio.GallevanDatabase.Calibration;

    /// <summary>
    /// Holds the editable machine list on one data context. Pending inserts and deletes are written
    /// only by Save.
    /// </summary>
    public class MachineSetupModel : BindableBase
    {
        private object _selectedItem;
        private readonly ConnectionParameters connection;
        private ObservableCollection<MachineConfig> machines;

        public object SelectedItem
        {

            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }

        public ObservableCollection<MachineConfig> Machines { get => machines; set => SetProperty(ref machines, value); }
        public GallevanDBDataContext Database { get; }

        public MachineSetupModel(ConnectionParameters connection)
        {
            Database = new GallevanDBDataContext(connection);
            this.connection = connection;

            // Subscribed only after the initial fill, so the machines loaded here get no property
            // handler from this method.
            Machines = new ObservableCollection<MachineConfig>(Database.MachineConfigs);
            Machines.CollectionChanged += Machines_CollectionChanged;
        }

        public void RemoveMachine(MachineConfig machine)
        {
            // A machine that still has calibrations cannot be removed.
            if (machine.GetCalibrations().Any())
            {
                throw new Exception("Cannot remove machine with linked runs");
            }

            Machines.Remove(machine);

            if (machine == (MachineConfig)SelectedItem)
                SelectedItem = Machines.First();
        }

        public void RemovePhotostation(Photostation photostation)
        {
            var item = Database.Photostations.Single(x => x.UID == photostation.UID);

            if (item.GetCalibrations().Any())
            {
                throw new Exception("Cannot remove photostation with linked runs");
            }

            Database.Photostations.DeleteOnSubmit(item);
        }

        public void RemoveCalibration(Calibration calibration, bool force = false)
        {
            // Finds the owning machine among the loaded machines by UID. If none matches, the
            // check below throws a NullReferenceException.
            calibration.MachineConfig = Machines.FirstOrDefault(machine =>
            {
                var result = machine.Calibrations.Any(testCalibration => testCalibration.UID == calibration.UID);

                return result;
            });

            // Unless forced, removal is refused when runs reference this calibration or when at
            // most one non-ignored calibration remains. The count includes the calibration being
            // removed.
            if (!force && (calibration.MachineConfig.Runs.Any(r => r.CalibrationUID == calibration.UID) || calibration.MachineConfig.Calibrations.Count(c=>!c.IgnoreSlab) <= 1))
            {
                throw new Exception($"Cannot remove calibration with Calibration UID: {calibration.UID}");
            }

            calibration.MachineConfig.Calibrations.Remove(calibration);
            Database.Calibrations.DeleteOnSubmit(calibration);
        }

        public void CreateMachine(string machineName, bool hasCamera)
        {
            var machine = new MachineConfig()
            {
                Path = null,
                CameraDeviceID = "Unknown",
                CameraSensorPixelHeight = 0,
                CameraSensorPixelWidth = 0,
                CameraSensorMicrometersPixelHeight = 0,
                CameraSensorMicrometersPixelWidth = 0,
                Make = "Unknown",
                Model = "Unknown",
                Name = machineName,
                HasCamera = hasCamera
            };

            Database.MachineConfigs.InsertOnSubmit(machine);

            Machines.Add(machine);
        }

        public void CreateCalibration(string calibrationName)
        {
            // Names must be unique across all calibrations, not only within one machine.
            var existingCalibration = Database.Calibrations.FirstOrDefault(testCalibration => testCalibration.Name == calibrationName);

            if (existingCalibration != null)
            {
                throw new Exception($"Calibration name {calibrationName} already exists. Please select another.");
            }

            var calibration = new Calibration
            {
                Name = calibrationName,
                MachineConfig = (MachineConfig)SelectedItem,
                OffsetX = 0,
                OffsetY = 0,
                CreatedUTC = DateTime.UtcNow,
                UIDGuid = Guid.NewGuid()
            };

            // A new object has no image, so this always runs: it stores an empty image and a
            // default transform scaled by the sensor pixel size.
            if (calibration.Image == null)
            {
                calibration.Image = new byte[0];
                calibration.ImageTransform = DefaultSlabSettings.CalibrationInitialTransform(calibration.MachineConfig.CameraSensorMicrometersPerPixelDimension.mm());
            }

            Database.Calibrations.InsertOnSubmit(calibration);

            calibration.MachineConfig.Calibrations.Add(calibration);
        }

        public void CreatePhotostation(string photostationName)
        {
            var existingPhotostation = Database.Photostations.FirstOrDefault(testPhotostation => testPhotostation.Name == photostationName);

            if (existingPhotostation != null)
            {
                throw new Exception($"Photostation name {photostationName} already exists. Please select another.");
            }

            var photostation = new Photostation
            {
                Name = photostationName,
                MachineConfig = (MachineConfig)SelectedItem,
                WidthMillimeter = 150.0m,
                HeightMillimeter = 150.0m,
                OffsetX = 0,
                OffsetY = 0,
                PreferredHistorySamples = 10,
            };

            if (photostation.Image == null)
            {
                photostation.Image = new byte[0];

                // The X scale is 1 mm in pixels. The Y scale uses the pixel height/width ratio,
                // which divides by zero when the pixel width is 0, as CreateMachine sets it.
                photostation.ImageTransform = new System.Windows.Media.Matrix(
                        (double)1.mm().MicrometersPerPixel(photostation.MachineConfig.CameraSensorMicrometersPerPixel),
                        0,
                        0,
                        (double)(photostation.MachineConfig.CameraSensorMicrometersPixelHeight / photostation.MachineConfig.CameraSensorMicrometersPixelWidth).mm().MicrometersPerPixel(photostation.MachineConfig.CameraSensorMicrometersPerPixel),
                        0,
                        0);
            }

            Database.Photostations.InsertOnSubmit(photostation);

            photostation.MachineConfig.Photostations.Add(photostation);
        }

        private void UpdateSelectedMachine()
        {
            var temp = ((MachineConfig)SelectedItem);

            if (temp == null)
            {
                return;
            }

            Database.MachineConfigs.Attach(temp);

            // Drops children that no longer exist in the database, for example after a delete.
            temp.Photostations = temp.Photostations.Where(photostation => Database.Photostations.Any(testPhotostation => testPhotostation.UID == photostation.UID)).ToList();
            temp.Calibrations = temp.Calibrations.Where(calibration => Database.Calibrations.Any(testCalibration => testCalibration.UID == calibration.UID)).ToList();
        }

        private void Machines_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add ||
                e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                ((MachineConfig)e.NewItems[0]).PropertyChanged += MachineItem_PropertyChanged;
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                ((MachineConfig)e.OldItems[0]).PropertyChanged -= MachineItem_PropertyChanged;
            }
        }

        private void MachineItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Machines"));
        }

        public bool Save()
        {
            Database.SubmitChanges();

            // A new collection is created without the CollectionChanged handler, so later adds are
            // not subscribed.
            Machines = new ObservableCollection<MachineConfig>(Database.MachineConfigs);


            // Reads the previous selection. If nothing was selected, this throws a
            // NullReferenceException.
            var selected = Machines.FirstOrDefault(item => ((MachineConfig)SelectedItem).UID == item.UID);
            SelectedItem = selected ?? Machines.FirstOrDefault();

            return true;
        }

        public void Cancel()
        {
            // Reloads from the database so that unsaved edits are dropped before the list is
            // rebuilt.
            Database.Load();
            Machines = new ObservableCollection<MachineConfig>(Database.MachineConfigs);

            var selected = Machines.FirstOrDefault(item => ((MachineConfig)SelectedItem).UID == item.UID);
            SelectedItem = selected ?? Machines.FirstOrDefault();
        }

        public void UpdateSlabOrigins(Guid calibrationUID, Millimeter shiftX, Millimeter shiftY)
        {
            // The shift is applied to every machine, not only the one owning calibrationUID.
            // Raising the origin by s and lowering each offset by s keeps origin plus offset
            // unchanged.
            foreach (var item in Machines)
            {
                item.OriginXMillimeter += shiftX.Value;
                item.OriginYMillimeter += shiftY.Value;

                foreach (var calibration in item.Calibrations)
                {
                    calibration.OffsetX -= shiftX.Value;
                    calibration.OffsetY -= shiftY.Value;

                    Database.ApplyCalibration(calibration);
                }

                // FirstCalibration must find calibrationUID on every machine, or this dereferences
                // a missing result.
                item.UndoCalibration(item.FirstCalibration(calibrationUID).Calibration);
            }
        }
    }
}
