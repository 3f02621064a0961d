/*
 * Code-behind for the photostation user control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace GarteLio
{
    public partial class PhotostationPage : UserControl
    {
        public PhotostationPage()
        {
            InitializeComponent();
        }
    }
}
