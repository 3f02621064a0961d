/*
 * Hosts the receiving screen's WPF view and routes its button events to an
 * InventoryReceiverViewModel built over a new GallevanDBDataContext. That view model becomes the
 * DataContext, which every handler casts back to. The constructor takes the menu out of the grid
 * and puts it in its own ElementHost, exposed through CSFMenu, so the host can show it apart from
 * the body. The PO-number handlers read a number from LengthInputDialog1 and find the first
 * matching order in ExistingPOs. They then either select that order's vendor or export its slabs,
 * and a number with no match does nothing.
 */
namespace InventoryReceiver
{
    using InventoryReceiver.ViewModel;
    using GarteLio;
    using GarteLio.GallevanDatabase;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms.Integration;

    public partial class InventoryReceiverControl : UserControl
    {
        private IProductCreatorManager _creatorManager;
        private ElementHost menuHost;

        public InventoryReceiverControl(IProductCreatorManager manager, FENDETOSecurity.Security hasp)
        {
            InitializeComponent();
            _creatorManager = manager;
            // The view model loads every purchase order in its constructor, so building this
            // control queries the database.
            var viewModel = new InventoryReceiverViewModel(new GallevanDBDataContext(DatabaseConnection.GallevanConnectionString));
            DataContext = viewModel;

            // Automatically set focus to the search text box when the user control is loaded
            Loaded += (sender, e) =>
            {
                tboxSearch.Focus();
            };

            // The menu is shown by the hosting application
            mainGrid.Children.Remove(menu);
            menuHost = new ElementHost();
            menuHost.Child = menu; // Set the menu as the Child of the host
        }

        public ElementHost CSFMenu => menuHost;

        /// <summary>
        /// This assumes DataContext still holds the view model set in the constructor; the cast
        /// throws otherwise.
        /// </summary>
        public void HandleBarcode(string barcode)
        {
            ((InventoryReceiverViewModel)DataContext).HandleBarcode(barcode);
        }

        private void LoadPO_Click(object a, RoutedEventArgs routedEventArgs)
        {
            // Nulls are safe to pass here because LoadPO_Click1 ignores both its sender and its
            // event arguments.
            LoadPO_Click1(null, null);
        }

        private void LoadPO_Click1(object sender, RoutedEventArgs e)
        {
            var dlg = new LengthInputDialog1();
            if(dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var poNumber = dlg.Length;
                // The number must equal the dialog's value exactly, and with several matches the
                // first in list order wins. Selecting the vendor reloads the grid with groups from
                // all of that vendor's orders, not only this one.
                var toLoad = ((InventoryReceiverViewModel)DataContext).ExistingPOs.FirstOrDefault(x => x.Number == poNumber);
                if (toLoad != null)
                    ((InventoryReceiverViewModel)DataContext).SelectedVendor = toLoad.Vendor;      
            }
        }

        private void ExportList_Click(object sender, RoutedEventArgs e)
        {
            LengthInputDialog1 dlg = new LengthInputDialog1();
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var poNumber = dlg.Length;
                var toLoad = ((InventoryReceiverViewModel)DataContext).ExistingPOs.FirstOrDefault(x => x.Number == poNumber);
                if (toLoad != null)
                {
                    ((InventoryReceiverViewModel)DataContext).ExportPOItemListForLabelling(toLoad);
                }
            }
        }

        private void LoadPO_Click2(object a, RoutedEventArgs routedEventArgs)
        {
            LengthInputDialog1 dlg = new LengthInputDialog1();
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var poNumber = dlg.Length;
                var toLoad = ((InventoryReceiverViewModel)DataContext).ExistingPOs.FirstOrDefault(x => x.Number == poNumber);
                if (toLoad != null)
                {
                    ((InventoryReceiverViewModel)DataContext).ExportPOItemListForLabelling(toLoad);
                }
            }
        }

        /// <summary>
        /// Only Mode changes here, and ManualMode, PONumberMode and VendorSelected are derived from
        /// it when they are read.
        /// </summary>
        private void ManualToggle(object sender, RoutedEventArgs e)
        {
            if(DataContext is InventoryReceiverViewModel viewModel)
            {
                viewModel.Mode = ReceivingMode.ManualEntry;
            }
        }

        private void PONumberSearch(object sender, RoutedEventArgs e)
        {
            if (DataContext is InventoryReceiverViewModel viewModel)
            {
                viewModel.Mode = ReceivingMode.ByPurchaseOrder;
            }
        }
    }
}
