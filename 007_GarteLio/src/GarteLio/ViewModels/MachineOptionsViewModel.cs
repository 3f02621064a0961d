using CommunityToolkit.Mvvm.Input;
using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using GarteLio.GallevanDatabase.DXF;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;

namespace GarteLio.ViewModels
{
    /// <summary>
    /// View model wrapper for a machine configuration, exposing nested export settings.
    /// </summary>
    public partial class MachineOptionsViewModel : BindableBase, INamedCollection
    {
        /// <summary>
        /// Backing machine configuration instance.
        /// </summary>
        private readonly MachineConfig machine;

        /// <summary>
        /// Backing collection of child items tied to the machine.
        /// </summary>
        private ObservableCollection<INamedCollection> _items;

        /// <summary>
        /// Command invoked to browse for a directory.
        /// </summary>
        private ICommand _BrowseDirectoryCommand;

        /// <summary>
        /// Gets the underlying machine configuration.
        /// </summary>
        public MachineConfig Machine => machine;

        /// <summary>
        /// Gets or sets the child items of this machine.
        /// </summary>
        public ObservableCollection<INamedCollection> Items
        {
            get => _items;
            set
            {
                // A null value is ignored so Items is never null after construction and the
                // handler is always attached.
                if (value == null)
                    return;
                if (_items != null)
                    _items.CollectionChanged -= Items_CollectionChanged;
                SetProperty(ref _items, value);
                // The handler is attached after SetProperty, so listeners of Items see the new
                // collection before its changes raise Name.
                _items.CollectionChanged += Items_CollectionChanged;
            }
        }
        
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            // Name reads and writes the config directly, so edits are kept in the model rather
            // than copied into the view model.
            get => machine.Name;
            set => machine.Name = value;
        }

        /// <summary>
        /// Gets the DXF export settings.
        /// </summary>
        public DXFOutputSettings ExportSettings => machine.DXFSettings;

        /// <summary>
        /// Gets the control settings for this machine.
        /// </summary>
        public MachineControlSettings ControlSettings => machine.ControlSettings;

        /// <summary>
        /// Gets the command invoked to browse for a directory.
        /// </summary>
        public ICommand BrowseDirectoryCommand
        {
            get => _BrowseDirectoryCommand;
            private set => SetProperty(ref _BrowseDirectoryCommand, value);
        }

        /// <summary>
        /// Initializes a new instance of the MachineOptionsViewModel class.
        /// </summary>
        /// <param name="database">Database context.</param>
        /// <param name="machine">Machine configuration to wrap.</param>
        public MachineOptionsViewModel(GallevanDBDataContext database, MachineConfig machine)
        {
            this.machine = machine;
            Items = new ObservableCollection<INamedCollection>();

            // The view model subscribes to the config and never unsubscribes, so the config keeps
            // this wrapper alive as long as the config lives.
            machine.PropertyChanged += Machine_PropertyChanged;

            BrowseDirectoryCommand = new RelayCommand(Browse);
        }

        /// <summary>
        /// Forwards changes of the machine configuration.
        /// </summary>
        private void Machine_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // ControlSettings is raised only for that property, but Name is raised for every
            // config change, so a listener on Name also fires for unrelated settings.
            if (args != null && args.PropertyName == nameof(MachineConfig.ControlSettings))
                RaisePropertyChanged(nameof(ControlSettings));
            RaisePropertyChanged(nameof(Name));
        }

        /// <summary>
        /// Handles changes of the child items.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Name is raised on each child change, presumably so any text derived from Name and
            // the children refreshes; the name value itself is unchanged.
            RaisePropertyChanged(nameof(Name));
        }
    }
}
