using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using GarteLio.GallevanDatabase;
using GarteLio.ViewModels;
using Xunit;

namespace Desktop.Tests
{
    public class MachineSetupModelTests
    {
        [Fact]
        public void AMachineWithCalibrationsStaysAndRemovingTheSelectedMachineSelectsTheFirstLeft()
        {
            // No SQL Server here: the model is made without its data context, which these removals do not use.
            var model = (MachineSetupModel)FormatterServices.GetUninitializedObject(typeof(MachineSetupModel));
            var saw = new MachineConfig { Name = "Saw" };
            var station = new Photostation { Name = "A", Calibrations = new ObservableCollection<GarteLio.GallevanDatabase.Calibration> { new GarteLio.GallevanDatabase.Calibration { Name = "Morning" } } };
            var router = new MachineConfig { Name = "Router", Photostations = new ObservableCollection<Photostation> { station } };
            model.Machines = new ObservableCollection<MachineConfig> { saw, router };

            Assert.Throws<Exception>(() => model.RemoveMachine(router));

            model.SelectedItem = saw;
            model.RemoveMachine(saw);

            Assert.Same(router, Assert.Single(model.Machines));
            Assert.Same(router, model.SelectedItem);
        }
    }
}
