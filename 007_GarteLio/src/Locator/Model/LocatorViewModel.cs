using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Input;
using GarteLio.GallevanDatabase;
using GarviZo;
using Locator.Commands;

namespace Locator.Model
{
    /// <summary>
    /// The Locator screen's view model that its commands act on and listen to.
    /// </summary>
    public class LocatorViewModel : INotifyPropertyChanged, IDisposable
    {
        private JobSlabViewModel selectedSlab;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A view model of the model; the model's changes are told on as its own, under the model's
        /// property names, so the commands listening here hear of the pins, targets and images.
        /// </summary>
        public LocatorViewModel(LocatorModel model)
        {
            Model = model;
            model.PropertyChanged += (sender, e) => OnPropertyChanged(e.PropertyName);
            Picking.PickSource = model.Contours;
            Picking.Pins = model.Pins;
            Picking.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(PickHandling.LastPick))
                    OnPropertyChanged(nameof(PickedPoint));
            };

            TakePhotoCommand = new TakePhotoCommand(this);
            OpenDXFCommand = new OpenDXFCommand(this);
            OpenSlabDXFCommand = new OpenSlabDXFCommand(this);
            SelectLayoutCommand = new SelectLayoutCommand(this);
            SelectLayoutByIDCommand = new SelectLayoutByIDCommand(this);
            ChangeStatusCommand = new ChangeStatusCommand(this);
            PinCommand = new PinCommand(this);
            RemovePinCommand = new RemovePinCommand(this);
            AddTargetCommand = new AddTargetCommand(this);
            TakeTablePhotoCommand = new TakeTablePhotoCommand(this);
            KeyboardCommand = new KeyboardCommand(this);
            modelCommands = new List<LocatorCommand> { PinCommand, RemovePinCommand, AddTargetCommand, TakeTablePhotoCommand, KeyboardCommand };
        }

        private readonly List<LocatorCommand> modelCommands;

        public ICommand TakePhotoCommand { get; }
        public ICommand OpenDXFCommand { get; }
        public ICommand OpenSlabDXFCommand { get; }
        public ICommand SelectLayoutCommand { get; }
        public ICommand SelectLayoutByIDCommand { get; }
        public ICommand ChangeStatusCommand { get; }
        public LocatorCommand PinCommand { get; }
        public LocatorCommand RemovePinCommand { get; }
        public LocatorCommand AddTargetCommand { get; }
        public LocatorCommand TakeTablePhotoCommand { get; }
        public LocatorCommand KeyboardCommand { get; }

        /// <summary>
        /// A key hit on the screen goes to each command; those it belongs to do their work.
        /// </summary>
        public void KeyCommand(Keys code)
        {
            foreach (var command in modelCommands)
                command.KeyCommand(code);
        }

        /// <summary>
        /// The commands stop listening to this view model (and the table photo's camera stops).
        /// </summary>
        public void Dispose()
        {
            foreach (var command in modelCommands)
                command.Dispose();
            foreach (var jobSlab in JobSlabs)
                jobSlab.Dispose();
        }

        /// <summary>
        /// The model the operator works on: its slabs, layout, images, pins and targets.
        /// </summary>
        public LocatorModel Model { get; }

        /// <summary>
        /// The picking on the table image; its last pick is where the pin and target commands act
        /// when no point is given them.
        /// </summary>
        public PickHandling Picking { get; } = new PickHandling();

        /// <summary>
        /// The point of the last pick on the table image, or null when nothing is picked.
        /// </summary>
        public BasicPoint PickedPoint => Picking.LastPick.Valid ? Picking.LastPick.worldPosition : null;

        /// <summary>
        /// The slab of the current layout the operator has chosen; it is the model's current slab.
        /// </summary>
        public JobSlabViewModel SelectedSlab
        {
            get { return selectedSlab; }
            set
            {
                if (Equals(selectedSlab, value))
                    return;
                selectedSlab = value;
                Model.CurrentSlab = value?.Slab;
                OnPropertyChanged(nameof(SelectedSlab));
            }
        }

        /// <summary>
        /// The slabs of the current layout, one view model each (without a Direct3D device: no
        /// textures are made here).
        /// </summary>
        public ObservableCollection<JobSlabViewModel> JobSlabs { get; } = new ObservableCollection<JobSlabViewModel>();

        private void UpdateJobSlabs()
        {
            foreach (var jobSlab in JobSlabs)
                jobSlab.Dispose();
            JobSlabs.Clear();
            foreach (var slab in Model.CurrentLayoutSlabs ?? new List<DBSlab>())
                JobSlabs.Add(new JobSlabViewModel(Model, slab, null));
            SelectedSlab = null;
        }

        /// <summary>
        /// The layout being cut: the model's current layout.
        /// </summary>
        public JobItem SelectedLayout
        {
            get { return Model.CurrentLayout; }
            set { Model.CurrentLayout = value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Picks are made on the slab's contours and filtered to the pins.
            if (propertyName == nameof(LocatorModel.Contours))
                Picking.PickSource = Model.Contours;
            else if (propertyName == nameof(LocatorModel.Pins))
                Picking.Pins = Model.Pins;
            else if (propertyName == nameof(LocatorModel.CurrentLayoutSlabs))
                UpdateJobSlabs();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (propertyName == nameof(LocatorModel.CurrentLayout))
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedLayout)));
        }
    }
}
