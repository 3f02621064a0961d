/*
 * Closes with DialogResult true after asking every slab row of its SlabDimensionViewModel data
 * context to commit; any other data context skips the commit.
 */
using RenveNex;
using System.Windows;
using GarviZo;
using GarteLio;

namespace TelneVex;

public partial class SlabDimensionForm : System.Windows.Window
{
    public SlabDimensionForm()
    {
        this.InitializeComponent();
    }

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
        if (this.DataContext is SlabDimensionViewModel viewModel)
        {
            viewModel.Slabs.ForEach(slab => slab.CommitChange());
        }
        this.DialogResult = true;
        this.Close();
    }
}
