using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System.Collections.ObjectModel;

namespace GarteLio.ViewModels
{
    /// <summary>
    /// One photostation across a group of calibrations that share a name: an item per calibration that sets it up.
    /// </summary>
    public class GroupPhotostationSetupViewModel : BindableBase, INamedCollection
    {
        public GroupPhotostationSetupViewModel(Photostation photostation)
        {
            Photostation = photostation;
        }

        public Photostation Photostation { get; }

        public string Name => Photostation.Name;

        public ObservableCollection<INamedCollection> Items { get; } = new ObservableCollection<INamedCollection>();

        public void AddPhotostation(PhotostationSetupViewModel photostation)
        {
            Items.Add(photostation);
        }
    }
}
