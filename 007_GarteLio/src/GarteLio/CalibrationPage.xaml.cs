/*
 * Code-behind for a WPF user control whose constructor only loads its XAML content.
 */
using System.Windows.Controls;

namespace GarteLio;

public partial class CalibrationPage : UserControl
{
    private bool initialized;

    public CalibrationPage()
    {
        InitializeComponent();
    }
}
