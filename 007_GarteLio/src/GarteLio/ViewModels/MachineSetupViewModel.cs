using CommunityToolkit.Mvvm.Input;
using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace GarteLio.ViewModels
{
    /// <summary>
    /// Provides observable data and commands for configuring machine setup.
    /// </summary>
    public class MachineSetupViewModel : BindableBase
    {
        /// <summary>
        /// Tracks whether the instance was created in design mode.
        /// </summary>
        private bool _isDesign;

        /// <summary>
        /// Model giving access to the stored machine setup.
        /// </summary>
        private readonly MachineSetupModel model;

        /// <summary>
        /// Backing collection of machine options.
        /// </summary>
        private ObservableCollection<MachineOptionsViewModel> _machines;

        /// <summary>
        /// Backing collection of photostation options.
        /// </summary>
        private ObservableCollection<MachineOptionsViewModel> _photostations;

        /// <summary>
        /// Temporary item stored before refreshing selection state.
        /// </summary>
        private object _selectedItem;

        /// <summary>
        /// Last item selected in the view, kept after the selection refresh.
        /// </summary>
        private object _lastSelectedItem;

        /// <summary>
        /// Currently selected machine view model.
        /// </summary>
        private MachineOptionsViewModel _selectedMachine;

        /// <summary>
        /// Currently selected photostation view model.
        /// </summary>
        private PhotostationViewModel _selectedPhotostation;

        /// <summary>
        /// Currently selected calibration view model.
        /// </summary>
        private CalibrationSetupViewModel _selectedCalibration;

        /// <summary>
        /// Command invoked to save the changes.
        /// </summary>
        private ICommand _saveCommand;

        /// <summary>
        /// Command invoked to close the pane.
        /// </summary>
        private ICommand _closeCommand;

        /// <summary>
        /// Command invoked to remove the selected items.
        /// </summary>
        private ICommand _removeCommand;

        /// <summary>
        /// Command invoked to add a new machine.
        /// </summary>
        private ICommand _AddMachineCommand;

        /// <summary>
        /// Command invoked to add a new photostation.
        /// </summary>
        private ICommand _AddPhotostationCommand;

        /// <summary>
        /// Command invoked to move a photostation.
        /// </summary>
        private ICommand _movePhotostationCommand;

        /// <summary>
        /// Command invoked to add a new calibration.
        /// </summary>
        private ICommand _AddCalibrationCommand;

        /// <summary>
        /// Command invoked to remove the selected machine.
        /// </summary>
        private ICommand _RemoveMachineCommand;

        /// <summary>
        /// Command invoked to remove the selected photostation.
        /// </summary>
        private ICommand _RemovePhotostationCommand;

        /// <summary>
        /// Command invoked to remove the selected calibration.
        /// </summary>
        private ICommand _RemoveCalibrationCommand;

        /// <summary>
        /// Gets or sets the collection of machine configurations.
        /// </summary>
        public ObservableCollection<MachineOptionsViewModel> Machines
        {
            get => _machines;
            set
            {
                // The handler is moved from the old collection to the new one so that replacing
                // Machines never leaves a stale subscription that would keep reselecting against a
                // collection no longer shown.
                if (_machines != null)
                    _machines.CollectionChanged -= Collection_CollectionChanged;
                // SetProperty runs between unsubscribe and subscribe, so bindings see the new
                // collection before its change events start driving the selection.
                SetProperty(ref _machines, value);
                if (_machines != null)
                    _machines.CollectionChanged += Collection_CollectionChanged;
            }
        }

        /// <summary>
        /// Gets or sets the collection of photostation configurations.
        /// </summary>
        public ObservableCollection<MachineOptionsViewModel> Photostations
        {
            get => _photostations;
            set
            {
                // Photostations shares the same handler as Machines, so any change in either
                // collection refreshes all three selections.
                if (_photostations != null)
                    _photostations.CollectionChanged -= Collection_CollectionChanged;
                SetProperty(ref _photostations, value);
                if (_photostations != null)
                    _photostations.CollectionChanged += Collection_CollectionChanged;
            }
        }

        /// <summary>
        /// Sets the item selected in the view.
        /// </summary>
        public object SelectedItem
        {
            private get => _selectedItem;
            set
            {
                // The value is only held for the three lookups below, which compare the model
                // objects (MachineConfig, Photostation, Calibration) against it by reference, not
                // the view models.
                _selectedItem = value;
                _lastSelectedItem = value;

                // Each lookup falls back to the first item when nothing matches, so selecting a
                // photostation also resets the machine selection to the first machine unless the
                // passed object is that machine's config.
                if (Machines != null)
                    UpdateSelectedMachine();
                if (Photostations != null)
                    UpdateSelectedPhotostation();
                // Calibrations live under the photostations, so their refresh depends on
                // Photostations and not on a separate collection.
                if (Photostations != null)
                    UpdateSelectedCalibration();

                // Clearing afterwards means later refreshes triggered by collection changes find
                // no match and fall back to the first item.
                _selectedItem = null;
            }
        }

        /// <summary>
        /// Gets the selected item from the machines list box
        /// </summary>
        public MachineOptionsViewModel SelectedMachine
        {
            get => _selectedMachine;
            private set
            {
                // HasMachineSelected is raised only when the reference actually changes, keeping
                // its binding in step with SelectedMachine.
                if (SetProperty(ref _selectedMachine, value))
                    RaisePropertyChanged(nameof(HasMachineSelected));
            }
        }

        /// <summary>
        /// Gets the selected item from the photostations list view
        /// </summary>
        public PhotostationViewModel SelectedPhotostation
        {
            get => _selectedPhotostation;
            private set
            {
                if (SetProperty(ref _selectedPhotostation, value))
                    RaisePropertyChanged(nameof(HasPhotostationSelected));
            }
        }

        /// <summary>
        /// Gets the selected item from the calibrations list view
        /// </summary>
        public CalibrationSetupViewModel SelectedCalibration
        {
            get => _selectedCalibration;
            private set
            {
                if (SetProperty(ref _selectedCalibration, value))
                    RaisePropertyChanged(nameof(HasCalibrationSelected));
            }
        }

        /// <summary>
        /// Gets a value indicating whether a machine has been selected.
        /// </summary>
        public bool HasMachineSelected => SelectedMachine != null;

        /// <summary>
        /// Gets a value indicating whether a photostation has been selected.
        /// </summary>
        public bool HasPhotostationSelected => SelectedPhotostation != null;

        /// <summary>
        /// Gets a value indicating whether a calibration has been selected.
        /// </summary>
        public bool HasCalibrationSelected => SelectedCalibration != null;

        /// <summary>
        /// Gets the command responsible for persisting updated machine and photostation configurations.
        /// </summary>
        public ICommand SaveCommand
        {
            get => _saveCommand;
            private set => SetProperty(ref _saveCommand, value);
        }

        /// <summary>
        /// Gets the command responsible for closing the pane.
        /// </summary>
        public ICommand CloseCommand
        {
            get => _closeCommand;
            private set => SetProperty(ref _closeCommand, value);
        }

        /// <summary>
        /// Gets the command responsible for removing collection items.
        /// </summary>
        public ICommand RemoveCommand
        {
            get => _removeCommand;
            private set => SetProperty(ref _removeCommand, value);
        }

        /// <summary>
        /// Gets the command responsible for creating and adding a new 
        /// machine configuration to the collection
        /// </summary>
        public ICommand AddMachineCommand
        {
            get => _AddMachineCommand;
            private set => SetProperty(ref _AddMachineCommand, value);
        }

        /// <summary>
        /// Gets the command responsible for creating and adding a new 
        /// photostation configuration to the collection
        /// </summary>
        public ICommand AddPhotostationCommand
        {
            get => _AddPhotostationCommand;
            private set => SetProperty(ref _AddPhotostationCommand, value);
        }

        /// <summary>
        /// Gets the command responsible for moving the selected photostation.
        /// </summary>
        public ICommand MovePhotostationCommand
        {
            get => _movePhotostationCommand;
            private set => SetProperty(ref _movePhotostationCommand, value);
        }

        /// <summary>
        /// Gets the command responsible for creating and adding a new 
        /// calibration to the collection
        /// </summary>
        public ICommand AddCalibrationCommand
        {
            get => _AddCalibrationCommand;
            private set => SetProperty(ref _AddCalibrationCommand, value);
        }

        /// <summary>
        /// Gets the command responsible for removing an existing machine.
        /// </summary>
        public ICommand RemoveMachineCommand
        {
            get => _RemoveMachineCommand;
            private set => SetProperty(ref _RemoveMachineCommand, value);
        }

        /// <summary>
        /// Gets the command responsible for removing an existing photostation.
        /// </summary>
        public ICommand RemovePhotostationCommand
        {
            get => _RemovePhotostationCommand;
            private set => SetProperty(ref _RemovePhotostationCommand, value);
        }

        /// <summary>
        /// Gets the command responsible for removing an existing calibration.
        /// </summary>
        public ICommand RemoveCalibrationCommand
        {
            get => _RemoveCalibrationCommand;
            private set => SetProperty(ref _RemoveCalibrationCommand, value);
        }

        /// <summary>
        /// Delegate method for Remove Command
        /// </summary>
        public void Remove()
        {
            // Only the item last selected in the view is removed; selections that merely fell back
            // to the first item are left alone.
            if (SelectedMachine != null && SelectedMachine.Machine == _lastSelectedItem)
                RemoveMachine();
            else if (SelectedPhotostation != null && SelectedPhotostation.Photostation == _lastSelectedItem)
                RemovePhotostation();
            else if (SelectedCalibration != null && SelectedCalibration.Calibration == _lastSelectedItem)
                RemoveCalibration();
        }

        /// <summary>
        /// Delegate method for Add Machine Command
        /// </summary>
        private void AddMachine()
        {
            // The model returns the name of the new entry and the view model is found by that
            // name, so the match relies on the model having already added a wrapper to Machines;
            // with duplicate names the first match wins, and with no match the selection becomes
            // null.
            string name = model.AddMachineToDB();

            SelectedMachine = Machines.FirstOrDefault(a => a.Name == name);
        }

        /// <summary>
        /// Delegate method for Remove Machine Command
        /// </summary>
        private void RemoveMachine()
        {
            MachineOptionsViewModel machine = SelectedMachine;
            if (machine == null)
                return;

            // The config is taken out of the model list and queued in DeletedMachines so the
            // database delete happens at Save and can still be dropped by Close.
            model.Machines.Remove(machine.Machine);
            model.DeletedMachines.Add(machine.Machine);
            // Removing from Machines raises CollectionChanged, which reselects the first remaining
            // machine, or null when the list is empty.
            Machines.Remove(machine);
        }

        /// <summary>
        /// Delegate method for Add Photostation Command
        /// </summary>
        private void AddPhotostation()
        {
            string name = model.AddPhotostationToDB();

            // Photostations are nested one level below the grouping entries in Photostations, so
            // the new one is searched across all groups' Items.
            SelectedPhotostation = Photostations.SelectMany(a => a.Items).OfType<PhotostationViewModel>().FirstOrDefault(a => a.Name == name);
        }

        /// <summary>
        /// Delegate method for Remove Photostation Command
        /// </summary>
        private void RemovePhotostation()
        {
            PhotostationViewModel photostation = SelectedPhotostation;
            if (photostation == null)
                return;

            model.Photostations.Remove(photostation.Photostation);
            model.DeletedPhotostations.Add(photostation.Photostation);
            // The photostation is removed from every group because the view model does not record
            // which group holds it.
            foreach (MachineOptionsViewModel station in Photostations)
                station.Items.Remove(photostation);

            // Removing from a group's Items does not raise the top-level CollectionChanged, so the
            // selections are refreshed here by hand; the calibration refresh is needed because the
            // removed station's calibrations vanish with it.
            UpdateSelectedPhotostation();
            UpdateSelectedCalibration();
        }

        /// <summary>
        /// Delegate method for Move Photostation Command
        /// </summary>
        private void MovePhotostation()
        {
            if (SelectedPhotostation == null)
                return;

            model.MovePhotostation(SelectedPhotostation.Photostation);
        }

        /// <summary>
        /// Add a calibration to the database.
        /// </summary>
        private void AddCalibration()
        {
            string name = model.AddCalibrationToDB();

            // Calibrations sit two levels down, under photostations inside groups, so both levels
            // are flattened before matching by name.
            SelectedCalibration = Photostations.SelectMany(a => a.Items).OfType<PhotostationViewModel>()
                .SelectMany(a => a.Items).OfType<CalibrationSetupViewModel>().FirstOrDefault(a => a.Name == name);
        }

        /// <summary>
        /// Delegate method for Remove Calibration Command
        /// </summary>
        private void RemoveCalibration()
        {
            CalibrationSetupViewModel calibration = SelectedCalibration;
            if (calibration == null)
                return;

            model.Calibrations.Remove(calibration.Calibration);
            model.DeletedCalibrations.Add(calibration.Calibration);
            // A nested removal again raises no top-level event, hence the explicit refresh that
            // follows.
            foreach (PhotostationViewModel photostation in Photostations.SelectMany(a => a.Items).OfType<PhotostationViewModel>())
                photostation.Items.Remove(calibration);

            UpdateSelectedCalibration();
        }

        /// <summary>
        /// Delegate method for Save Command
        /// </summary>
        private void Save()
        {
            // Pending adds, edits and the Deleted* queues are written only here.
            model.SaveChanges();
        }

        /// <summary>
        /// Delegate method for Close Command
        /// </summary>
        private void Close()
        {
            // Closing discards all unsaved changes, including queued deletions.
            model.Discard();
        }

        /// <summary>
        /// Initializes a new instance of the MachineSetupViewModel class.
        /// </summary>
        public MachineSetupViewModel()
        {
            // The parameterless constructor leaves model, collections and commands null, so it
            // only serves design-time binding; every command path would fail on the null model.
            _isDesign = true;
        }

        /// <summary>
        /// Initializes a new instance of the MachineSetupViewModel class.
        /// </summary>
        public MachineSetupViewModel(ConnectionParameters connection)
        { 
            model = new MachineSetupModel(connection);

            // The collections are assigned through the properties so the change handler gets
            // attached.
            Machines = new ObservableCollection<MachineOptionsViewModel>();
            Photostations = new ObservableCollection<MachineOptionsViewModel>();

            SaveCommand = new RelayCommand(Save);
            CloseCommand = new RelayCommand(Close);
            RemoveCommand = new RelayCommand(Remove);
            AddMachineCommand = new RelayCommand(AddMachine);
            AddPhotostationCommand = new RelayCommand(AddPhotostation);
            AddCalibrationCommand = new RelayCommand(AddCalibration);
            RemoveMachineCommand = new RelayCommand(RemoveMachine);
            RemovePhotostationCommand = new RelayCommand(RemovePhotostation);
            RemoveCalibrationCommand = new RelayCommand(RemoveCalibration);
            MovePhotostationCommand = new RelayCommand(MovePhotostation);

            _isDesign = false;
        }

        /// <summary>
        /// Keeps the selected machine consistent with the machines collection.
        /// </summary>
        private void UpdateSelectedMachine()
        {
            // Items are compared to SelectedItem by reference to the wrapped config; when the view
            // passes anything else the first machine is chosen.
            SelectedMachine = Machines.Cast<MachineOptionsViewModel>().FirstOrDefault(a => a.Machine == SelectedItem)
                ?? Machines.FirstOrDefault();
        }

        /// <summary>
        /// Keeps the selected photostation consistent with the photostations collection.
        /// </summary>
        private void UpdateSelectedPhotostation()
        {
            // The search is repeated for the fallback because OfType yields a lazy sequence; an
            // empty tree gives null.
            SelectedPhotostation = Photostations.SelectMany(a => a.Items).OfType<PhotostationViewModel>().FirstOrDefault(a => a.Photostation == SelectedItem)
                ?? Photostations.SelectMany(a => a.Items).OfType<PhotostationViewModel>().FirstOrDefault();
        }

        /// <summary>
        /// Keeps the selected calibration consistent with the calibrations of the photostations.
        /// </summary>
        private void UpdateSelectedCalibration()
        {
            var calibrations = Photostations.SelectMany(a => a.Items).OfType<PhotostationViewModel>()
                .SelectMany(a => a.Items).OfType<CalibrationSetupViewModel>();
            // calibrations is enumerated once per FirstOrDefault, so each call walks the whole
            // tree again.
            SelectedCalibration = calibrations.FirstOrDefault(a => a.Calibration == SelectedItem)
                ?? calibrations.FirstOrDefault();
        }

        /// <summary>
        /// Handles collection changes and default selections.
        /// </summary>
        private void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Both collections are null-checked because the handler can run while only one of them
            // has been assigned.
            if (Machines != null)
                UpdateSelectedMachine();
            if (Photostations != null)
            {
                UpdateSelectedPhotostation();
                UpdateSelectedCalibration();
            }
        }
    }
}
