using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Calibration
{
    /// <summary>
    /// Interaction logic for LayoutPhotostationWindow.xaml
    /// </summary>
    public partial class LayoutPhotostationWindow : Window
    {

        public LayoutPhotostationWindow()
        {
        }

        /// <summary>
        /// Runs when the window has loaded.
        /// </summary>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Open the XYAxis Control
        /// </summary>
        private void control_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Closes the photostation layout window.
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
