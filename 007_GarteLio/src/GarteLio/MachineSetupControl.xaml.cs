/*
 * Code-behind for a WPF user control: the constructor loads the XAML-defined content, then stores
 * this instance in control.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarteLio
{
    /// <summary>
    /// Interaction logic for MachineSetupControl.xaml
    /// </summary>
    public partial class MachineSetupControl : UserControl
    {
        public MachineSetupControl()
        {
            InitializeComponent();

            control = this;
        }
    }
}
