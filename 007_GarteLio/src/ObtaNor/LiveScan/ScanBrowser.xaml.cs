using System.Collections.Generic;
using System.Windows;
using System.Data.Linq;
using System.Collections;               // for IEnumerator
using System.Windows.Controls;
using Telerik.Windows.Controls;
using GarteLio;
using ObtaNor;
using ObtaNor.Lib;
using System.Reflection.Emit;
using System.Windows.Media;          // for VisualTreeHelper
using static System.Net.Mime.MediaTypeNames;
using System.Windows.Forms.Integration;
using Prism.Mvvm;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Interaction logic for ScanBrowser.xaml
    /// </summary>
    public partial class ScanBrowser : Page
    {
        /// <summary>
        /// The live-scan view model of the page: the model and the journal, synchronize, summary,
        /// error and export view models over it.
        /// </summary>
        public LiveScanMVVM ViewModel { get; }

        /// <summary>
        /// The live-scan model of the page: the scans and the changes they make.
        /// </summary>
        public LiveScanModel Model => ViewModel.model;

        /// <summary>
        /// The scan list the page's grid shows: the synchronize view model's scans that leave their
        /// slab where it was (the page sets no view or scan location, so every scan it takes is one).
        /// </summary>
        public SlabSyncList ScanList { get; }

        /// <summary>
        /// Builds the layout, creates the live-scan view model (its model first, then the view
        /// models over it), loads the user, statuses and views from the database into the model
        /// with the synchronize view model's lists, and shows the scan list in a scan grid beside
        /// the slab information.
        /// </summary>
        public ScanBrowser()
        {
            LogMan.Log("ScanBrowser", "ScanBrowser constructor called");

            InitializeComponent();

            ViewModel = new LiveScanMVVM();
            // The model and the view models are made before the scanner is awaited.
            _ = ViewModel.InitializeAsync();
            Model.Username = System.Environment.UserName;
            ViewModel.synchronizeViewModel.LoadInitialData();
            ScanList = ViewModel.synchronizeViewModel.NoChangeSlabs;
            ScanList.Title = "Scans";
            grid_FavList.Children.Add(new ScanSlabDataGrid { DataContext = ScanList });
            ViewModel.synchronizeViewModel.GoLive(true);

            Model.ModelPropertyChanged += OnModelPropertyChanged;
        }

        /// <summary>
        /// Shows the status validation dialog when the model reports refused status changes.
        /// </summary>
        private void OnModelPropertyChanged(ModelPropertyChangedEvent e)
        {
            if (e.ChangedProperties.TryGetValue(nameof(ValidationSummary), out var value) && value is ValidationSummary summary && summary.TotalErrors > 0)
                Dispatcher.BeginInvoke(new System.Action(() => Model.ResolveStatusValidation(StatusValidationDialog.ShowStatusValidationDialog(summary))));
        }
    }
}
