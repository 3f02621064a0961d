using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;

namespace GarteLio.ViewModels
{
    /// <summary>
    /// View model wrapper for photostation configuration settings.
    /// </summary>
    public class PhotostationViewModel : BindableBase, INamedCollection
    {
        /// <summary>
        /// Indicates whether the instance was constructed in a design context.
        /// </summary>
        private bool _isDesign;

        /// <summary>
        /// Photostation backing model.
        /// </summary>
        private Photostation _photostation;

        /// <summary>
        /// Command invoked to print a photo label.
        /// </summary>
        private ICommand _printLabelCommand;

        /// <summary>
        /// Backing collection of child items of the photostation.
        /// </summary>
        private readonly ObservableCollection<INamedCollection> _items;

        /// <summary>
        /// Gets or sets the backing Photostation model.
        /// </summary>
        public Photostation Photostation
        {
            get => _photostation;
            set => SetProperty(ref _photostation, value);
        }

        /// <summary>
        /// Gets the photostation name.
        /// </summary>
        public string Name => Photostation.Name;

        /// <summary>
        /// Gets the child items of this photostation.
        /// </summary>
        public ObservableCollection<INamedCollection> Items => _items;

        /// <summary>
        /// Gets the command invoked to print a photo label.
        /// </summary>
        public ICommand PrintLabelCommand
        {
            get => _printLabelCommand;
            private set => SetProperty(ref _printLabelCommand, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use cutting area.
        /// </summary>
        public bool UseCrop { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to apply calibration.
        /// </summary>
        public bool UseReferenceImage { get; set; }

        /// <summary>
        /// Initializes a new instance of the PhotostationViewModel class.
        /// </summary>
        /// <param name="database">Database context.</param>
        /// <param name="photostation">Photostation model to wrap.</param>
        public PhotostationViewModel(GallevanDBDataContext database, Photostation photostation)
        {
            // Null is rejected because Name and the event subscription below both dereference the
            // model.
            Photostation = photostation ?? throw new ArgumentNullException(nameof(photostation));
            _items = new ObservableCollection<INamedCollection>();

            // This subscription is made once on the constructor's model; assigning another
            // Photostation later leaves events coming from the first one.
            Photostation.PropertyChanged += Photostation_PropertyChanged;
            _items.CollectionChanged += Items_CollectionChanged;
        }

        /// <summary>
        /// Forwards changes of the photostation model.
        /// </summary>
        private void Photostation_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            RaisePropertyChanged(nameof(Name));
        }

        /// <summary>
        /// Handles changes of the child items.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Name is raised whenever calibrations are added or removed, so bound text depending
            // on Name refreshes along with the child list.
            RaisePropertyChanged(nameof(Name));
        }
    }
}
