/*
 * Code-behind for a user control that loads its markup and sets itself as its own data context, so
 * the markup's bindings resolve against the control's members.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace GarteLio
{
    /// <summary>
    /// Interaction logic for StatusBar.xaml
    /// </summary>
    public partial class StatusBar : UserControl
    {
        private bool lockCalibration = false;
        public StatusBar()
        {
            InitializeComponent();
            this.DataContext = this;
        }
        private void LockMouse(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }
    }
}
