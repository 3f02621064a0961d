using System.Windows.Controls;
using System.Windows.Data;

namespace TelneVex
{
    /// <summary>
    /// The saw dialog's view: the movement panel's saws, the nest's saw selected.
    /// </summary>
    public class SawSelector : UserControl
    {
        public SawSelector()
        {
            ComboBox saws = new ComboBox();
            saws.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(MovementPanelViewModel.Saws)));
            saws.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(nameof(MovementPanelViewModel.SelectedSaw)) { Mode = BindingMode.OneWay });
            Content = saws;
        }
    }
}
