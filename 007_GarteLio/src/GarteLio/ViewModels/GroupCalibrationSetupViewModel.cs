using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GarteLio.ViewModels
{
    using Calibration = GarteLio.GallevanDatabase.Calibration;

    /// <summary>
    /// The calibrations of a group that share a name: an item per calibration. An empty list throws.
    /// </summary>
    public class GroupCalibrationSetupViewModel : BindableBase, INamedCollection
    {
        public GroupCalibrationSetupViewModel(List<Calibration> calibrations, GallevanDBDataContext database)
        {
            Name = calibrations[0].Name;
            Items = new ObservableCollection<INamedCollection>(calibrations.Select(calibration => new CalibrationSetupViewModel(calibration, database)));
        }

        public string Name { get; }

        public ObservableCollection<INamedCollection> Items { get; }
    }
}
