using System;
using System.Collections.ObjectModel;
using System.Reflection;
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

            // The last machine removed leaves nothing selected.
            model.Machines = new ObservableCollection<MachineConfig> { saw };
            model.SelectedItem = saw;
            model.RemoveMachine(saw);
            Assert.Null(model.SelectedItem);
        }

        [Fact]
        public void CancellingWithNoMachineSelectedSelectsTheFirstStoredMachine()
        {
            // No SQL Server here: the context is built without one and lists made machines.
            InventoryReceiverTests.ModelWithoutServer();
            var saw = new MachineConfig { Name = "Saw" };
            using (var db = new GallevanDBDataContext("Data Source=127.0.0.1;Initial Catalog=GallevanMDF;User ID=sa;Password=none") { MachineConfigs = new DesktopDatabaseTests.Rows<MachineConfig>(new[] { saw, new MachineConfig { Name = "Router" } }) })
            {
                var model = (MachineSetupModel)FormatterServices.GetUninitializedObject(typeof(MachineSetupModel));
                typeof(MachineSetupModel).GetField("<Database>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(model, db);
                model.Cancel();
                Assert.Same(saw, model.SelectedItem);
            }
        }

        // The set-up's Remove takes only the item picked in the view, not the machine selected by default beside it.
        [Fact]
        public void RemovingAPickedPhotostationKeepsTheDefaultSelectedMachine()
        {
            var model = (MachineSetupModel)FormatterServices.GetUninitializedObject(typeof(MachineSetupModel));
            foreach (FieldInfo deleted in typeof(MachineSetupModel).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (deleted.Name.StartsWith("<Deleted"))
                    deleted.SetValue(model, Activator.CreateInstance(deleted.FieldType));
            var saw = new MachineConfig { Name = "Saw" };
            var station = new Photostation { Name = "A" };
            model.Machines = new ObservableCollection<MachineConfig> { saw };
            typeof(MachineSetupModel).GetProperty(nameof(MachineSetupModel.Photostations)).SetValue(model, new ObservableCollection<Photostation> { station });
            var setup = (MachineSetupViewModel)FormatterServices.GetUninitializedObject(typeof(MachineSetupViewModel));
            typeof(MachineSetupViewModel).GetField("model", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(setup, model);
            var group = new MachineOptionsViewModel(null, saw);
            group.Items.Add(new PhotostationViewModel(null, station));
            setup.Machines = new ObservableCollection<MachineOptionsViewModel> { new MachineOptionsViewModel(null, saw) };
            setup.Photostations = new ObservableCollection<MachineOptionsViewModel> { group };

            setup.SelectedItem = station;
            setup.Remove();

            Assert.Same(saw, Assert.Single(model.Machines));
            Assert.Empty(model.DeletedMachines);
            Assert.Same(station, Assert.Single(model.DeletedPhotostations));
        }

        [Fact]
        public void AChangedControlSettingIsKeptInTheMachinesConfigText()
        {
            var saw = new MachineConfig { Name = "Saw", ControlSettings = new MachineControlSettings() };
            saw.ControlSettings.Units = GarviZo.Unit.UnitsType.Imperial;
            Assert.Equal(GarviZo.Unit.UnitsType.Imperial, MachineControlSettings.FromXML(saw.ControlConfig).Units);
        }
    }
}
