/*
 * Shows a modal list of the unsynced scans carried by a batch conflict event and reports which
 * resolution the user picked. ShowConflictDialog builds the window, the constructor fills the
 * grid, and ShowDialog blocks until a button handler sets Resolution and closes the window.
 */
using System.Windows;
using System.Linq;
using Telerik.Windows.Controls;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Simple batch conflict resolution dialog
    /// </summary>
    public partial class BatchConflictDialog : RadWindow
    {
        public enum ConflictResolution
        {
            None,
            StartFreshBatch,    // Clear just this batch's unsynced scans
            ClearAll,           // Clear all unsynced scans (all batches)
            Cancel              // No resolution - cancel batch operation
        }
        
        /// <summary>
        /// Stays None when the window closes without either button being pressed, for example from
        /// its title bar.
        /// </summary>
        public ConflictResolution Resolution { get; private set; } = ConflictResolution.None;
        
        public BatchConflictDialog(LiveScanModel.BatchConflictEvent conflictEvent)
        {
            // Must run first, since it creates unsyncedScansGrid, which the next statement fills.
            InitializeComponent();
            
            // Populate grid with unsynced scans
            unsyncedScansGrid.ItemsSource = conflictEvent.UnsyncedEntries.Select(scan => new
            {
                Barcode = scan.Barcode,
                Location = scan.Location,
                ScanType = scan.ScanType,
                Timestamp = scan.Timestamp.ToString("yyyy-MM-dd HH:mm:ss")
            }).ToList();
        }
        
        private void btnResolve_Click(object sender, RoutedEventArgs e)
        {
            // Only a checked rbStartFresh gives StartFreshBatch; an unchecked or null state gives
            // ClearAll.
            Resolution = rbStartFresh.IsChecked == true ? 
                ConflictResolution.StartFreshBatch : 
                ConflictResolution.ClearAll;
                
            DialogResult = true;
            Close();
        }
        
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Resolution = ConflictResolution.Cancel;
            DialogResult = false;
            Close();
        }
        
        public static ConflictResolution ShowConflictDialog(LiveScanModel.BatchConflictEvent conflictEvent)
        {
            var dialog = new BatchConflictDialog(conflictEvent);
            // Returns only after the window closes, so Resolution is final when it is read.
            dialog.ShowDialog();
            return dialog.Resolution;
        }
    }
}
