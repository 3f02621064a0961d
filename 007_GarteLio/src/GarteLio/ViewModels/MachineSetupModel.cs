/*
 * Edits the machines, photostations and calibrations held by a GallevanDBDataContext. Create
 * methods queue inserts and add to the in-memory lists, while remove methods refuse items still in
 * use and queue deletions. Nothing reaches the database until Save calls SubmitChanges.
 * SaveChanges sends the Deleted lists through the remove methods before saving, and Discard clears
 * those lists and reloads. SelectedItem is the machine that new and moved photostations and
 * calibrations attach to.
 */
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

    public class MachineSetupModel : BindableBase
    {
        private object _selectedItem;
        private readonly ConnectionParameters connection;
        private ObservableCollection<MachineConfig> machines;

        /// <summary>
        /// Held as object, but every method here casts it to MachineConfig, so it must hold a
        /// machine or null.
        /// </summary>
        public object SelectedItem
        {

            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }

        public ObservableCollection<MachineConfig> Machines { get => machines; set => SetProperty(ref machines, value); }
        public GallevanDBDataContext Database { get; }

        /// <summary>
        /// The photostations and calibrations the set-up view lists; the Deleted lists hold those taken out of the
        /// lists until SaveChanges deletes them or Discard drops the deletion.
        /// </summary>
        public ObservableCollection<Photostation> Photostations { get; private set; }
        public ObservableCollection<Calibration> Calibrations { get; private set; }
        public List<MachineConfig> DeletedMachines { get; } = new List<MachineConfig>();
        public List<Photostation> DeletedPhotostations { get; } = new List<Photostation>();
        public List<Calibration> DeletedCalibrations { get; } = new List<Calibration>();

        public MachineSetupModel(ConnectionParameters connection)
        {
            Database = new GallevanDBDataContext(connection);
            this.connection = connection;

            Machines = new ObservableCollection<MachineConfig>(Database.MachineConfigs);
            // Machines passed to the ObservableCollection constructor raise no Add event, so this
            // handler covers only machines added later.
            Machines.CollectionChanged += Machines_CollectionChanged;
            Photostations = new ObservableCollection<Photostation>(Database.Photostations);
            Calibrations = new ObservableCollection<Calibration>(Database.Calibrations);
        }

        /// <summary>
        /// Refuses a machine that still has calibrations and only takes it out of Machines;
        /// SaveChanges queues its deletion separately. If the removed machine was selected, the
        /// selection moves to the first remaining machine, or to null when none remain.
        /// </summary>
        public void RemoveMachine(MachineConfig machine)
        {
            if (machine.GetCalibrations().Any())
            {
                throw new Exception("Cannot remove machine with linked runs");
            }

            Machines.Remove(machine);

            if (machine == (MachineConfig)SelectedItem)
                SelectedItem = Machines.FirstOrDefault();
        }

        public void RemovePhotostation(Photostation photostation)
        {
            // Single throws if no stored row, or more than one, has this PhotostationID. The
            // deletion is only queued, and the photostation stays in Photostations.
            var item = Database.Photostations.Single(x => x.PhotostationID == photostation.UID);

            if (item.GetCalibrations().Any())
            {
                throw new Exception("Cannot remove photostation with linked runs");
            }

            Database.Photostations.DeleteOnSubmit(item);
        }

        public void RemoveCalibration(Calibration calibration, bool force = false)
        {
            // Points the calibration at the first machine in Machines that lists a calibration
            // with the same UID.
            calibration.MachineConfig = Machines.FirstOrDefault(machine =>
            {
                var result = machine.Calibrations.Any(testCalibration => testCalibration.UID == calibration.UID);

                return result;
            });

            // Without force, this refuses when a run uses the calibration or when the machine has
            // at most one calibration with IgnoreSlab false. For example, A (IgnoreSlab false)
            // plus B (IgnoreSlab true) counts 1, so neither A nor B can be removed.
            if (!force && (calibration.MachineConfig.Runs.Any(r => r.CalibrationUID == calibration.UID) || calibration.MachineConfig.Calibrations.Count(c=>!c.IgnoreSlab) <= 1))
            {
                throw new Exception($"Cannot remove calibration with Calibration UID: {calibration.UID}");
            }

            calibration.MachineConfig.Calibrations.Remove(calibration);
            Database.Calibrations.DeleteOnSubmit(calibration);
        }

        public void CreateMachine(string machineName, bool hasCamera)
        {
            // Camera values start as zero or Unknown, and Path stays null, so
            // CalibrationSetupViewModel's ShiftOriginCommand for this machine only copies offsets
            // into the origin.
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
                ControlSettings = new MachineControlSettings { HasCamera = hasCamera }
            };

            Database.MachineConfigs.InsertOnSubmit(machine);

            Machines.Add(machine);
        }

        public void CreateCalibration(string calibrationName)
        {
            // The name must not exactly match a stored calibration's name.
            var existingCalibration = Database.Calibrations.FirstOrDefault(testCalibration => testCalibration.Name == calibrationName);

            if (existingCalibration != null)
            {
                throw new Exception($"Calibration name {calibrationName} already exists. Please select another.");
            }

            // The selected machine must be set, because its pixel size builds the starting
            // ImageTransform below.
            var calibration = new Calibration
            {
                Name = calibrationName,
                MachineConfig = (MachineConfig)SelectedItem,
                OffsetX = 0,
                OffsetY = 0,
                CreatedUTC = DateTime.UtcNow,
                UIDGuid = Guid.NewGuid()
            };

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

            // Defaults to a 150 by 150 mm area at zero offset, keeping 10 history samples.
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

                // A scale-only matrix: M11 is 1 mm in pixels at the machine's micrometres per
                // pixel, and M22 converts the pixel height to width ratio the same way, so
                // non-square pixels scale Y differently.
                photostation.ImageTransform = new System.Windows.Media.Matrix(
                        (double)1.mm().MicrometersPerPixel(photostation.MachineConfig.CameraSensorMicrometersPerPixel),
                        0,
                        0,
                        (double)(photostation.MachineConfig.CameraSensorMicrometersPixelHeight / photostation.MachineConfig.CameraSensorMicrometersPixelWidth).mm().MicrometersPerPixel(photostation.MachineConfig.CameraSensorMicrometersPerPixel),
                        0,
                        0);
            }

            Database.Photostations.InsertOnSubmit(photostation);

            // The machine lists it once, whether or not adding it to the context listed it already.
            if (!photostation.MachineConfig.Photostations.Contains(photostation))
                photostation.MachineConfig.Photostations.Add(photostation);
        }

        private void UpdateSelectedMachine()
        {
            var machine = ((MachineConfig)SelectedItem);

            if (machine == null)
            {
                return;
            }

            Database.MachineConfigs.Attach(machine);

            machine.Photostations = new ObservableCollection<Photostation>(machine.Photostations.Where(photostation => Database.Photostations.Any(testPhotostation => testPhotostation.PhotostationID == photostation.UID)).ToList());
            machine.Calibrations = new ObservableCollection<Calibration>(machine.Calibrations.Where(calibration => Database.Calibrations.Any(testCalibration => testCalibration.CalibrationID == calibration.UID)).ToList());
        }

        private void Machines_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Add and Replace subscribe the new machine, and Remove unsubscribes the old one;
            // other actions leave subscriptions unchanged.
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
            // Any property change on a machine is reported as a change of Machines.
            OnPropertyChanged(new PropertyChangedEventArgs("Machines"));
        }

        public bool Save()
        {
            // Writes every queued insert and deletion at once; if this throws, Machines and the
            // selection stay as they were.
            Database.SubmitChanges();

            Machines = new ObservableCollection<MachineConfig>(Database.MachineConfigs);


            // Keeps the previous selection; with nothing selected the first machine is selected.
            var selected = Machines.FirstOrDefault(item => ((MachineConfig)SelectedItem)?.UID == item.UID);
            SelectedItem = selected ?? Machines.FirstOrDefault();

            return true;
        }

        public void Cancel()
        {
            // Reloads through the context's Load, then rebuilds Machines and restores the
            // selection by UID as Save does.
            Database.Load();
            Machines = new ObservableCollection<MachineConfig>(Database.MachineConfigs);

            var selected = Machines.FirstOrDefault(item => ((MachineConfig)SelectedItem)?.UID == item.UID);
            SelectedItem = selected ?? Machines.FirstOrDefault();
        }

        /// <summary>
        /// Shifts every machine's origin by the shift and each of its calibrations' offsets the
        /// opposite way, so origin plus offset is unchanged: origin 10 and offset 5 with shiftX 2
        /// become 12 and 3. Every calibration is reapplied, then each machine undoes its first
        /// calibration with calibrationUID. Nothing is submitted.
        /// </summary>
        public void UpdateSlabOrigins(Guid calibrationUID, Millimeter shiftX, Millimeter shiftY)
        {
            foreach (var item in Machines)
            {
                item.OriginXMillimeter += (decimal)shiftX.Value;
                item.OriginYMillimeter += (decimal)shiftY.Value;

                foreach (var calibration in item.Calibrations)
                {
                    calibration.OffsetX -= (decimal)shiftX.Value;
                    calibration.OffsetY -= (decimal)shiftY.Value;

                    Database.ApplyCalibration(calibration);
                }

                item.UndoCalibration(item.FirstCalibration(calibrationUID).Calibration);
            }
        }

        /// <summary>
        /// Adds a machine with a camera, named "Machine N" after the last one, and selects it; returns its name.
        /// </summary>
        public string AddMachineToDB()
        {
            string name = NewName("Machine", Machines.Select(machine => machine.Name));
            CreateMachine(name, true);
            // Last() is the machine that CreateMachine just appended.
            SelectedItem = Machines.Last();
            return name;
        }

        /// <summary>
        /// Adds a photostation "Photostation N" to the selected machine; returns its name.
        /// </summary>
        public string AddPhotostationToDB()
        {
            // The number comes from the names in Photostations, while CreatePhotostation
            // separately rejects a name already stored.
            string name = NewName("Photostation", Photostations.Select(photostation => photostation.Name));
            CreatePhotostation(name);
            // Relies on CreatePhotostation leaving the new photostation last in the selected
            // machine's list.
            Photostations.Add(((MachineConfig)SelectedItem).Photostations.Last());
            return name;
        }

        /// <summary>
        /// Adds a calibration "Calibration N" to the selected machine; returns its name.
        /// </summary>
        public string AddCalibrationToDB()
        {
            // Uses the stored names, the same set CreateCalibration checks against.
            string name = NewName("Calibration", Database.Calibrations.Select(calibration => calibration.Name).ToList());
            CreateCalibration(name);
            Calibrations.Add(((MachineConfig)SelectedItem).Calibrations.Last());
            return name;
        }

        /// <summary>
        /// The prefix with the first number above those the names already end in.
        /// </summary>
        private static string NewName(string prefix, IEnumerable<string> names)
        {
            // A name made of the prefix, a space and an integer counts as that integer; any other
            // name, or null, counts as 0. For Machine 2, Machine 7 and Lathe the maximum is 7,
            // giving Machine 8; with no names the result is Machine 1.
            int last = names.Select(name => name != null && name.StartsWith(prefix + " ") && int.TryParse(name.Substring(prefix.Length + 1), out int number) ? number : 0)
                .DefaultIfEmpty(0).Max();
            return $"{prefix} {last + 1}";
        }

        /// <summary>
        /// Moves the photostation to the selected machine.
        /// </summary>
        public void MovePhotostation(Photostation photostation)
        {
            var machine = (MachineConfig)SelectedItem;
            // Removing it from the old machine first keeps it out of two machines' lists; the
            // selected machine must be set.
            photostation.MachineConfig?.Photostations?.Remove(photostation);
            photostation.MachineConfig = machine;
            machine.Photostations.Add(photostation);
        }

        /// <summary>
        /// Deletes what was taken out of the lists (each refused as its Remove method refuses it) and saves.
        /// </summary>
        public void SaveChanges()
        {
            // Order is calibrations, then photostations, then machines. A refused removal throws
            // and stops here, leaving the Deleted lists uncleared and nothing submitted, although
            // deletions already queued stay pending in the context.
            foreach (var calibration in DeletedCalibrations)
                RemoveCalibration(calibration);
            foreach (var photostation in DeletedPhotostations)
                RemovePhotostation(photostation);
            foreach (var machine in DeletedMachines)
            {
                RemoveMachine(machine);
                // RemoveMachine only drops the machine from Machines; this queues the stored row's
                // deletion.
                Database.MachineConfigs.DeleteOnSubmit(machine);
            }

            DeletedCalibrations.Clear();
            DeletedPhotostations.Clear();
            DeletedMachines.Clear();
            Save();
        }

        /// <summary>
        /// Drops the unsaved changes and deletions and lists everything again as stored.
        /// </summary>
        public void Discard()
        {
            DeletedCalibrations.Clear();
            DeletedPhotostations.Clear();
            DeletedMachines.Clear();
            Cancel();
            // Cancel restores Machines; Photostations and Calibrations are rebuilt from the
            // context here.
            Photostations = new ObservableCollection<Photostation>(Database.Photostations);
            Calibrations = new ObservableCollection<Calibration>(Database.Calibrations);
        }
    }
}
