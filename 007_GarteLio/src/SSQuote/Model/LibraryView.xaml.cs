using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace SSQuote.Model;

/// <summary>
/// Interaction logic for LibraryView.xaml
/// </summary>
public partial class LibraryView : RadPane
{
  /// <summary>
  /// Constructs the pane from its XAML.
  /// </summary>
  public LibraryView()
  {
    InitializeComponent();
  }
}
