/*
 * Code-behind for a user control that only loads its XAML layout and exposes a settable Form
 * reference.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace TelneVex
{
    /// <summary>
    /// Interaction logic for ColorCheckerControl.xaml
    /// </summary>
    public partial class ColorCheckerControl : UserControl
    {
        public ColorCheckerControl()
        {
            InitializeComponent();
        }

        public TelneVexForm Form { get; set; }
    }
}
