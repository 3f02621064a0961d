/*
 * Holds the receiving screen's state. At construction it loads every purchase order, derives a
 * distinct vendor list and selects the first vendor, whose setter rebuilds POItems, the line-item
 * groups the grid shows. A scanned barcode is looked up in the selected group, and the slab is
 * filed into that group's part dictionary under a source key. Save calls the
 * ReceiveInventoryByPurchaseOrder stored procedure for the selected group's order and then clears
 * the entry. Typing a PO number queries the database directly for prefix suggestions.
 */
namespace InventoryReceiver.ViewModel
{
    using Prism.Mvvm;
    using GarteLio.GallevanDatabase;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Windows.Input;
    using static GarteLio.GallevanDatabase.DataFendeto;
    using MessageBox = System.Windows.MessageBox;


    public class InventoryReceiverViewModel : BindableBase
    {
        private List<string> poNumberList;
        private List<GarteLio.GallevanDatabase.PurchaseOrderLineItem> groupPOList;
        private ICommand loadPOCommand;
        private ICommand showAboutWindowCommand;
        private string _po = string.Empty;
        private bool _displaySuggestions = false;
        private bool _Completed = false;
        private readonly ObservableCollection<string> _posuggestions = new ObservableCollection<string>();
        private PurchaseOrder _purchaseOrder;
        private bool? isbarcodeadded = null;
        public ObservableCollection<PurchaseOrderLineItemGroup> poItems = new ObservableCollection<PurchaseOrderLineItemGroup>();
        public PurchaseOrderLineItemGroup selectedPOGroup;
        private ReceivingMode _mode = ReceivingMode.ByPurchaseOrder;
        private ObservableCollection<Vendor> vendors;
        private Vendor selectedVendor;

        public ICommand LoadPOCommand
        {
            get => loadPOCommand; private set => loadPOCommand = value;
        }

        public ICommand ShowAboutWindowCommand
        {
            get => showAboutWindowCommand; private set => showAboutWindowCommand = value;
        }

        public InventoryReceiverViewModel(GallevanDBDataContext database)
        {
            ShowAboutWindowCommand = new GarteLio.Commands.ShowAboutWindowCommand();
            // ToList runs the query once, and later lookups such as vendors and dialog searches
            // use this in-memory list. Orders added afterwards are not seen until a new view model
            // is built.
            ExistingPOs = database.PurchaseOrders.ToList();
           
            vendors = new ObservableCollection<Vendor>();
            // Vendors are deduplicated by VendorUID, keeping the first instance in order of first
            // appearance. For example, orders from vendors 7, 3, 7 give the list [7, 3].
            foreach (var vendor in ExistingPOs.Select(x=>x.Vendor).GroupBy(x=>x.VendorUID))
            {
                Vendors.Add(vendor.FirstOrDefault());
            }
            // Assigning through the property rather than the field is what triggers the first
            // LoadPOGroups. With no orders, the vendor stays null and the grid stays empty.
            SelectedVendor = Vendors.FirstOrDefault();
        }

        private void LoadPOGroups()
        {
            //load poGroups
            poItems.Clear();
            // The vendor's orders are kept or dropped whole. An order is dropped if any of its
            // lines has a CuttingReviewSerialNumber but no renderings, and the GroupBy count test
            // passes only when an order has at least one line. The kept orders' lines are then
            // flattened and sorted by LineIndex.
            groupPOList = SelectedVendor.PurchaseOrders.Select(x => x.PurchaseOrderLineItems).Where(item => !item.Any(line =>
            (!string.IsNullOrEmpty(line.CuttingReviewSerialNumber) &&
            line.renderings.Count == 0)) &&
            item.GroupBy(k => k.ItemGroup).Count() > 0).SelectMany(poli => poli).OrderBy(l => l.LineIndex).ToList();
            // Groups are sorted by their ItemGroup key, while lines inside each group keep the
            // LineIndex order from the step above.
            var group = groupPOList.GroupBy(line => line.ItemGroup).OrderBy(g => g.Key).ToList();


            // Each group's description is the last line's vendor product name, or null if that
            // line has no product.
            group.ForEach(x => poItems.Add(new PurchaseOrderLineItemGroup(x.Key, x.LastOrDefault().VendorProduct?.Name, x.ToList())));
        }


        #region PO Number properties and methods

        public string PONumber
        {
            get => _po;
            set
            {
                // IsValid returns NoGroupExists, which is always true, so every assignment is
                // stored.
                if (IsValid)
                {
                    SetProperty(ref _po, value);
                    // An empty string hides the suggestion list without running a query; any other
                    // text starts a prefix search.
                    if (value.Length > 0)
                        GetSuggestions(_po);
                    else
                        DisplaySuggestions = false;
                }
            }
        }

        public bool IsValid => NoGroupExists;

        public bool DisplaySuggestions
        {
            get => _displaySuggestions; set => SetProperty(ref _displaySuggestions, value);
        }

        /// <summary>
        /// The method is async void, so every exception is caught here; calls from fast typing can
        /// overlap and add suggestions to the same list.
        /// </summary>
        private async void GetSuggestions(string poNumber)
        {
            // Clear any existing suggestions
            POSuggestions.Clear();
            // Hiding the list first means a query that returns no rows leaves it hidden.
            DisplaySuggestions = false;

            if (!string.IsNullOrEmpty(poNumber))
            {
                try
                {
                    using (var connection = new SqlConnection(DatabaseConnection.GetConnectionString()))
                    {
                        connection.Open();

                        // The typed text is joined with '%' inside the SQL, so it matches as a
                        // prefix. For example, "45" finds "450" and "4512", sorted as text, and
                        // any % or _ the user types still acts as a wildcard.
                        using (var command = new SqlCommand("SELECT PurchaseOrderNumber FROM PurchaseOrder WHERE PurchaseOrderNumber LIKE @poNumber + '%' ORDER BY PurchaseOrderNumber", connection))
                        {
                            command.Parameters.AddWithValue("@poNumber", poNumber);

                            // Awaiting frees the UI thread while the query runs. The code after
                            // the await resumes on the WPF dispatcher, so it can update the bound
                            // collection.
                            using (var reader = await command.ExecuteReaderAsync())
                            {

                                // Add the suggestions to the POSuggestions collection
                                DisplaySuggestions = reader.HasRows;
                                while (reader.Read())
                                {
                                    POSuggestions.Add(reader.GetString(0));
                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A missing or malformed connection string is reported as a failed query is.
                    MessageBox.Show("An error occurred while retrieving purchase order suggestions: " + ex.Message);
                }
            }

        }

        public ObservableCollection<string> POSuggestions => _posuggestions;

        public void AddRow()
        {
            // The new row copies the selected group's item group and description, plus a new list
            // holding the same line objects. It is added to that group's data collection, and the
            // two assignments after it write the same values back.
            var row = new PurchaseOrderLineItemGroup(selectedPOGroup.ItemGroup, selectedPOGroup.ItemDescription, selectedPOGroup.PurchaseOrderLineItem.Select(x => x).ToList());
            selectedPOGroup.data.Add(row);
            selectedPOGroup.ItemDescription = row.ItemDescription;
            selectedPOGroup.ItemGroup = row.ItemGroup;
        }

        public bool Completed { get => _Completed; set => SetProperty(ref _Completed, value); }

        public bool NotCompleted => NoGroupExists;

        public ObservableCollection<PurchaseOrderLineItemGroup> POItems { get => poItems; set => poItems = value; }
        public PurchaseOrderLineItemGroup SelectedPOGroup { get => selectedPOGroup; set => SetProperty(ref selectedPOGroup, value); }

        public bool GroupSelected => true;

        public bool NoGroupExists => true;

        public ReceivingMode Mode
        {
            get => _mode;
            set
            {
                _mode = value;
            }
        }

        public List<PurchaseOrder> ExistingPOs { get; }

        public void RemoveRow()
        {
            // Takes the selected row off the grid; with none selected nothing changes.
            if (selectedPOGroup != null)
            {
                poItems.Remove(selectedPOGroup);
                // Clearing through the property lets bindings see that nothing is selected any
                // more.
                SelectedPOGroup = null;
            }
        }


        public void Save()
        {
            // Nothing happens unless both a group and a vendor are selected. The order number is
            // taken from the group's first line, so a group with no lines throws at First.
            if (SelectedPOGroup != null)
            {
                if (SelectedVendor != null)
                {
                    var sqlConnection = new SqlConnection(DatabaseConnection.GetConnectionString());
                    using (var cmd = new SqlCommand())
                    {
                        cmd.CommandText = "ReceiveInventoryByPurchaseOrder";
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.Connection = sqlConnection;
                        cmd.Parameters.Add("@keycode", System.Data.SqlDbType.Int).Value = SelectedVendor.KeyCode;
                        cmd.Parameters.Add("@purchaseOrderNumber", System.Data.SqlDbType.VarChar, 100).Value = selectedPOGroup.PurchaseOrderLineItem.First().PurchaseOrder.Number;
                        cmd.Parameters.Add("@tenantId", System.Data.SqlDbType.Int).Value = 1;
                        // FacilityId is read from appSettings as a string and converted to the int
                        // parameter type when the command runs.
                        cmd.Parameters.Add("@facilityId", System.Data.SqlDbType.Int).Value = ConfigurationManager.AppSettings["FacilityId"];
                        cmd.Parameters.Add("@userName", System.Data.SqlDbType.VarChar, 100).Value = "Application";
                        cmd.Parameters.Add("@returnValue", System.Data.SqlDbType.Int).Value = 1;
                        // Being InputOutput, this parameter sends 1 to the procedure and can also
                        // receive a value written back by it.
                        cmd.Parameters["@returnValue"].Direction = System.Data.ParameterDirection.InputOutput;

                        sqlConnection.Open();
                        var reader = cmd.ExecuteReader();
                        var outerTable = new ReceiveInventoryByPurchaseOrderDataTable();
                        // Each DataTable.Load reads one result set and then moves the reader to
                        // the next set. The two tables therefore take the first and second result
                        // sets in order.
                        outerTable.Load(reader);
                        var table = new ReceiveInventoryByPurchaseOrderDataTable();
                        table.Load(reader);
                        sqlConnection.Close();
                    }

                    // Resetting PONumber and clearing the items empties the entry and the grid;
                    // SelectedPOGroup keeps its value.
                    this.PONumber = "";
                    poItems.Clear();
                }
            }
        }


        public void Clear()
        {
            PONumber = "";
        }

        public ObservableCollection<Vendor> Vendors { get => vendors; }

        /// <summary>
        /// Any non-null vendor, even the one already selected, reloads the groups. Setting null
        /// leaves the current groups in place.
        /// </summary>
        public Vendor SelectedVendor { get => selectedVendor; set {
                selectedVendor = value;
                if(selectedVendor != null)
                    LoadPOGroups();
            } 
        }

        public bool VendorSelected => Mode != ReceivingMode.ManualEntry;

        public void HandleBarcode(string barcode)
        {
            if (selectedPOGroup != null)
            {
                // Only line items with no rendering marked incomplete (IsComplete false) are
                // searched; null counts as complete. The first slab whose barcode text equals the
                // barcode is taken.
                var poLineItem = selectedPOGroup.PurchaseOrderLineItem.Where(poli=>poli.renderings.All(isComplete => isComplete != false)).Select(poli => poli.PurchaseOrderLineItemSlabs.Select(s => s.Slab).Where(a => a.BarcodeText == barcode)).Where(x => x.Count() > 0).FirstOrDefault()?.FirstOrDefault();
                if (poLineItem != null)
                {
                    AddSlabToGroup(poLineItem);
                    // After the slab is filed, only the first occurrence of its id is removed from
                    // Slabids; if the id is absent, nothing changes.
                    var index = selectedPOGroup.Slabids.IndexOf(poLineItem.SlabID);
                    if (index > -1)
                        selectedPOGroup.Slabids.RemoveAt(index);
                }
            }
        }

        public bool AlreadyCompleted => false;

        /// <summary>
        /// Writes one row per slab of the order (order number, line, product, inventory id and
        /// barcode, each quoted) to a CSV file the user picks, for printing the slabs' labels.
        /// </summary>
        public void ExportPOItemListForLabelling(PurchaseOrder purchaseOrder)
        {
            var dlg = new Microsoft.Win32.SaveFileDialog { FileName = purchaseOrder.Number + ".csv", Filter = "CSV files (*.csv)|*.csv" };
            // Cancelling the dialog writes nothing.
            if (dlg.ShowDialog() != true)
                return;
            // Each value is turned into text, with null becoming empty, and quoted with inner
            // quotes doubled. For example, a product named 12" Tile is written as "12"" Tile".
            // Lines follow LineIndex order and slabs follow their collection order.
            var rows = purchaseOrder.PurchaseOrderLineItems.OrderBy(l => l.LineIndex).SelectMany(l => l.PurchaseOrderLineItemSlabs
                .Select(s => string.Join(",", new object[] { purchaseOrder.Number, l.LineIndex, l.VendorProduct?.Name, s.Slab?.InventoryID, s.Slab?.BarcodeText }.Select(v => "\"" + (v + "").Replace("\"", "\"\"") + "\""))));
            // The header line is written first, and WriteAllLines replaces any existing file of
            // the same name.
            System.IO.File.WriteAllLines(dlg.FileName, new[] { "PurchaseOrder,Line,Product,InventoryID,Barcode" }.Concat(rows));
        }

        public bool ManualMode => this.Mode == ReceivingMode.ManualEntry;

        public bool PONumberMode => this.Mode == ReceivingMode.ByPurchaseOrder;

        private void AddSlabToGroup(Slab block)
        {
            try
            {
                // This finds the group line that the slab links to through its link rows. If none
                // matches, lookupLineItem is null, the Format below throws, and control lands in
                // the catch.
                var lookupLineItem = selectedPOGroup.PurchaseOrderLineItem.Where(poli => block.PurchaseOrderLineItemSlabs.Any(s => s.PurchaseOrderLineItemUID == poli.PurchaseOrderLineItemID)).FirstOrDefault();
                bool found = false;
                // found is true when any list already in part holds a slab. Only a slab filed
                // while all lists are empty gets a key prefixed with "**". For example, ItemGroup
                // 5 with product Granite gives "**5 - Granite", and later slabs give "5 -
                // Granite".
                foreach (var list in selectedPOGroup.part.Values)
                {
                    if (list.Count > 0)
                        found = true;
                }
                string source = (!found) ?
                    string.Format("**{0} - {1}", lookupLineItem.ItemGroup, lookupLineItem.VendorProduct?.Name) :
                    string.Format("{0} - {1}", lookupLineItem.ItemGroup, lookupLineItem.VendorProduct?.Name);
                block.CurrentSerialNumber = null;
                bool isInList = false;
                foreach (var series in selectedPOGroup.part.Keys)
                {
                    // Keys are matched with Contains, not equality. The key "**5 - Granite"
                    // therefore already covers the source "5 - Granite", and the slab joins that
                    // key's list.
                    if (series.Contains(source))
                        isInList = true;
                }

                if (!isInList)
                {
                    selectedPOGroup.part.Add(source, new List<Slab>());
                }

                // The slab goes, once, into the list of the key that holds its source.
                List<Slab> slabs = selectedPOGroup.part.First(series => series.Key.Contains(source)).Value;
                if (!slabs.Contains(block))
                    slabs.Add(block);

                // The slab records the line's ItemGroupId and the source text; the first slab's
                // source carries the "**" prefix.
                block.LeathRecipeRecordId = (int?)lookupLineItem.ItemGroupId;
                block.LeathSerialFormat = source;
            }
            catch (Exception ex)
            {
                // Errors are shown here and swallowed, so HandleBarcode still goes on to remove
                // the slab's id from Slabids.
                MessageBox.Show(ex.Message, "Alert", System.Windows.MessageBoxButton.OK);
            }
        }

        #endregion
    }
}
