using System.Windows;
using System.Windows.Threading;

namespace SlabMaker
{
    public partial class CalibrationErrorWindow : Telerik.Windows.Controls.RadWindow
    {
        /// <summary>
        /// The message goes in ErrorText; centerX and centerY are screen coordinates for the
        /// window.
        /// </summary>
        public CalibrationErrorWindow(string message, int centerX, int centerY)
        {
            InitializeComponent(); //std for creating layout
            ErrorText.Text = message;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Loaded += (sender, e) =>
            {
                Left = centerX - ActualWidth / 2;
                Top = centerY - ActualHeight / 2;
            };
        }

        /// <summary>
        /// OK goes on with the photo; closing the window any other way leaves DialogResult unset.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
