using GarteLio.GallevanDatabase;
using Gallevan.ViewModel;
using Xunit;
using static Gallevan.ViewModel.PreferenceViewModel;

namespace Desktop.Tests
{
    public class PreferenceViewModelTests
    {
        // The preferences open on the asked tab with the scanner's default prefix and suffix keys.
        [Fact]
        public void PreferencesOpenOnTheAskedTab()
        {
            var preferences = new PreferenceViewModel(SelectedTab.DXF, null, null);

            Assert.Equal(5, preferences.SelectedTopTab);
            Assert.Equal((System.Windows.Forms.Keys.F4, System.Windows.Forms.Keys.F3), (preferences.Prefix.Hotkey, preferences.Suffix.Hotkey));
            Assert.Equal(0, new PreferenceViewModel(SelectedTab.Null, null, null).SelectedTopTab);
        }

        // Choosing a machine configures the scanner for it; choosing none keeps the machine.
        [Fact]
        public void ChosenMachineConfiguresTheScanner()
        {
            var preferences = new PreferenceViewModel(SelectedTab.General, null, null);
            var machine = new MachineConfig();

            preferences.SelectedMachine = new MachineComboBoxItem(machine);
            preferences.SelectedMachine = null;

            Assert.Same(machine, preferences.configureScannerModel.Machine);
            Assert.Same(machine, preferences.SelectedMachine.MachineConfig);
        }

        // The scanner's prefix and suffix keys are saved one a line in the scanner configuration file.
        [Fact]
        public void ScannerKeysAreSavedToTheConfigurationFile()
        {
            var file = System.IO.Path.GetTempFileName();
            try
            {
                new GarteLio.ConfigureScannerModel(null, file).SaveCountryAndSuffixSettings(System.Windows.Forms.Keys.F4, System.Windows.Forms.Keys.F3);

                Assert.Equal(new[] { "F4", "F3" }, System.IO.File.ReadAllLines(file));
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }
    }
}
