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
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
