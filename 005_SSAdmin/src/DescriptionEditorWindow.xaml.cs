/*
 * Shows migration items in a grid and a tree of nodes, both supplied by a view model, and closes
 * as a dialog with an accept or cancel result. Selecting grid cells passes the chosen items to the
 * view model. The view model's PropertyChanged then fills the before and after labels. After
 * selection, size, edit and input events, the tree's ItemsSource is cleared and set again from
 * TreeViewItems, then its layout is updated. With a null view model the window binds no data and
 * only the tree refresh runs.
 */
using SSAdmin.Model;
using SSAdmin.ViewModel;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SSAdmin;

/// <summary>
/// Interaction logic for DescriptionEditorWindow.xaml
/// </summary>
public partial class DescriptionEditorWindow : Window
{
    private DescriptionEditorViewModel viewModel;

    public DescriptionEditorWindow(DescriptionEditorViewModel viewModel = null)
    {
        this.viewModel = viewModel;
        if (null != viewModel)
        {
            this.viewModel.PropertyChanged += ViewModelOnPropertyChanged;
        }

        InitializeComponent();

        if (null != viewModel)
        {
            DataContext = viewModel;
            grid.ItemsSource = viewModel.Migrations.View;
            treeView.ItemsSource = viewModel.TreeViewItems;
            // The view model owns the tree selection.
            treeView.SelectionChanged += (s, e) => viewModel.SelectedNode = treeView.SelectedItem as FenreLor.TreeNode<MigratedNode>;
        }
    }

    /// <summary>
    /// The selected description shows before and after its edit.
    /// </summary>
    private void ViewModelOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(DescriptionEditorViewModel.SelectedItem))
        {
            // When nothing is selected the null-conditional gives null, which clears both labels.
            currentDescriptionLabel.Text = viewModel.SelectedItem?.Before.ToString();
            newDescriptionLabel.Text = viewModel.SelectedItem?.After.ToString();
        }
    }

    private void GridOnSelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
    {
        if (null != viewModel)
        {
            // Only cells whose row is a MigrationItem are kept, each as a pair of that item and
            // its column's display index.
            viewModel.SelectedCells = grid.SelectedCells.Where(c => c.Item is MigrationItem).Select(c => ((MigrationItem)c.Item, c.Column.DisplayIndex)).ToList();
            // On an empty list LastOrDefault returns the default pair, whose item is null, so
            // SelectedItem becomes null.
            viewModel.SelectedItem = viewModel.SelectedCells.LastOrDefault().item;
        }

        // Clearing and then reassigning the same collection makes the tree rebuild its items from
        // TreeViewItems instead of relying on change notification.
        if (null != treeView.ItemsSource)
            treeView.ItemsSource = null;

        if (null != viewModel)
        {
            treeView.ItemsSource = viewModel.TreeViewItems;
        }

        treeView.UpdateLayout();
    }

    private void GridOnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (null != treeView.ItemsSource)
            treeView.ItemsSource = null;

        if (null != viewModel)
        {
            treeView.ItemsSource = viewModel.TreeViewItems;
        }

        treeView.UpdateLayout();
    }

    private async void Input(object sender, RoutedEventArgs e)
    {
        if (null != treeView.ItemsSource)
            treeView.ItemsSource = null;

        if (null != viewModel)
        {
            treeView.ItemsSource = viewModel.TreeViewItems;
        }

        // The layout update is queued on the dispatcher and awaited, so it runs after work already
        // pending there.
        await Dispatcher.InvokeAsync(treeView.UpdateLayout);
    }

    private void OnAccept(object sender, RoutedEventArgs e)
    {
        // Setting DialogResult closes a window shown with ShowDialog and returns this value to the
        // caller.
        DialogResult = true;
    }

    private void OnCancel(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
    }

    private void OnGridKeyDown(object sender, KeyEventArgs e)
    {
    }

    private void OnRowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
    {
        if (null != treeView.ItemsSource)
            treeView.ItemsSource = null;

        if (null != viewModel)
        {
            treeView.ItemsSource = viewModel.TreeViewItems;
        }

        treeView.UpdateLayout();
    }

    private void Grid_OnBeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
    {
        if (null != treeView.ItemsSource)
            treeView.ItemsSource = null;

        if (null != viewModel)
        {
            treeView.ItemsSource = viewModel.TreeViewItems;
        }

        treeView.UpdateLayout();
    }
}
