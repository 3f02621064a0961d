/*
 * Binds the grid to a SlabSyncList's filtered view once the DataContext is that list, passes the
 * status combobox's choice into the list's SelectedStatus, and re-applies the list's filter on a
 * mouse-up.
 */
using ObtaNor;
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ObtaNor.LiveScan
{
	/// <summary>
	/// This user control HAS a Codebehind so must be a UserControl.
	/// </summary>
	public partial class ScanSlabDataGrid : UserControl
	{
        /// <summary>
        /// Becomes true only after ItemsSource is bound, so later Loaded events, for example when
        /// the control is shown again, do not rebind the grid.
        /// </summary>
        bool loaded = false;
        public ScanSlabDataGrid()
		{
            InitializeComponent();
		}

        //_________________________________________________________________ index selection
        private void gridControls_Loaded(object sender, RoutedEventArgs e)
        {
            if (loaded == false)
            {
                // If DataContext is not a SlabSyncList yet, the flag stays false and the next
                // Loaded event tries again.
                if (DataContext is SlabSyncList list)
                {
                    dataGrid.ItemsSource = list.Slabs; // Make sure the grid reflects the list's view
                    loaded = true;
                }
            }
        }

        private void cmbox_SelectStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With nothing selected, SelectedStatus becomes null.
            if (DataContext is SlabSyncList list)
                list.SelectedStatus = cmbox_SelectStatus2.SelectedItem?.ToString();
        }

        private void mouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (DataContext is SlabSyncList list)
                list.Refresh();
        }
    }
}
