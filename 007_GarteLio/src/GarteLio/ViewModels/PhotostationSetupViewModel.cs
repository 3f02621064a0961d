using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System.Collections.ObjectModel;

namespace GarteLio.ViewModels
{
    /// <summary>
    /// One photostation as a calibration sets it up: the slabs taken there, its offset, and whether it is selected.
    /// </summary>
    public class PhotostationSetupViewModel : BindableBase, INamedCollection
    {
        private int totalSlabsEffected;
        private bool isSelected;
        private bool selectable = true;
        private int offsetX;
        private int offsetY;

        public PhotostationSetupViewModel(Photostation photostation)
        {
            Photostation = photostation;
        }

        public Photostation Photostation { get; }

        public string Name => Photostation.Name;

        /// <summary>
        /// A photostation holds no further items.
        /// </summary>
        public ObservableCollection<INamedCollection> Items { get; } = new ObservableCollection<INamedCollection>();

        public int TotalSlabsEffected
        {
            get => totalSlabsEffected;
            set => SetProperty(ref totalSlabsEffected, value);
        }

        /// <summary>
        /// Whether it may be selected without its calibration being updated first.
        /// </summary>
        public bool SelectableWithoutUpdate { get; set; } = true;

        public bool IsSelected
        {
            get => isSelected;
            set => SetProperty(ref isSelected, value);
        }

        public bool Selectable
        {
            get => selectable;
            set => SetProperty(ref selectable, value);
        }

        /// <summary>
        /// The photostation's offset from the machine origin, in whole millimetres.
        /// </summary>
        public int OffsetX
        {
            get => offsetX;
            set => SetProperty(ref offsetX, value);
        }

        public int OffsetY
        {
            get => offsetY;
            set => SetProperty(ref offsetY, value);
        }
    }
}
