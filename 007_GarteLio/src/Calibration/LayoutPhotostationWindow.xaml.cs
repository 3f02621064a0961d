using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Calibration.ViewModel;
using GarteLio.GallevanDatabase;

namespace Calibration
{
    /// <summary>
    /// Interaction logic for LayoutPhotostationWindow.xaml
    /// </summary>
    public partial class LayoutPhotostationWindow : Window
    {
        private readonly LayoutPhotostationViewModel viewModel;

        /// <summary>
        /// The photostations and calibrations of the machine, edited in the database given.
        /// </summary>
        public LayoutPhotostationWindow(GallevanDBDataContext database, MachineConfig machine)
        {
            InitializeComponent();
            viewModel = new LayoutPhotostationViewModel(database, machine);
            Closed += (sender, e) => viewModel.Dispose();
        }

        /// <summary>
        /// Runs when the window has loaded.
        /// </summary>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            DataContext = viewModel;
        }

        /// <summary>
        /// The selected calibration's offset goes back to nothing.
        /// </summary>
        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            viewModel.OffsetX = new GarviZo.Measurement("0 mm");
            viewModel.OffsetY = new GarviZo.Measurement("0 mm");
        }

        /// <summary>
        /// Open the XYAxis Control
        /// </summary>
        private void control_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Saves the edits and closes the photostation layout window.
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            viewModel.SaveChanges();
            Close();
        }
    }
}
