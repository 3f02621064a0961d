using Telerik.Windows.Controls;

namespace Reporting;

/// <summary>
/// Interaction logic for ReportingWindow.xaml
/// </summary>
public partial class ReportingWindow : RadWindow
{
  /// <summary>
  /// Constructs the window from its XAML.
  /// </summary>
  public ReportingWindow()
  {
    InitializeComponent();
  }
}
