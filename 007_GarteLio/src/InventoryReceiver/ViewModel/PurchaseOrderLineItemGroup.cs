/*
 * Joins order-line view models so they can be edited as one entry and share one receiving status.
 * One constructor wraps view-model lines, subscribes to each line's change notices and raises them
 * again under the same property name. A separate constructor only records an item group label, the
 * stored lines and the ids of their slabs. Edits to Length, Width and Description write every
 * non-canceled slab directly and then pass through each line's own setter. Received and the status
 * recalculation write status strings onto every slab link of every line, and Status decides
 * whether individual rows are shown.
 */
using GarviZo;
using GarviZo.Unit;
using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace InventoryReceiver.ViewModel
{
    public class PurchaseOrderLineItemGroup : BindableBase
    {
        public PurchaseOrderLineItemGroup() { }
        /// <summary>
        /// Custom and TemplateSet are fixed at true, and the TemplateSet setter discards whatever a
        /// binding writes.
        /// </summary>
        public bool Custom => true;
        public bool TemplateSet
        {
            get => true;
            set { }
        }
        public PurchaseOrderLineItemGroup(List<PurchaseOrderLineItem> items,
            List<string> statusChoices, List<VendorProduct> products, GallevanDBDataContext database)
        {
            // The subscription ties each line's notices to the group, so editing a line also
            // refreshes the group's bound property of the same name.
            Items = new ObservableCollection<PurchaseOrderLineItem>(items);
            foreach (PurchaseOrderLineItem item in Items)
                item.PropertyChanged += item_PropertyChanged;

            StatusChoices = statusChoices;
            Products = products;

            // Received is always null here; slabs are marked "Received" only when every slab in the
            // group already is, so a partly received group keeps each slab's own status.
            if (Received == null)
                if (Items.SelectMany(x => x.LineItemSlabs).All(x => x.Status == "Received"))
                    foreach (PurchaseOrderLineItem item in Items)
                        item.LineItemSlabs.ForEach(x => x.Status = "Received");
        }

        /// <summary>
        /// Starts from "Received". The first line holding any link with another status turns the
        /// group into "Combined" and resets every link in all lines to "Window Opened". When
        /// Received is true, each choice is then tried in order and applied to all links if any
        /// line offers it. The break only leaves the line loop, so when both choices are offered
        /// the group ends at "Window Closed".
        /// </summary>
        private void CalcReceivedStatus()
        {
            Status = "Received";
            foreach (PurchaseOrderLineItem item in Items)
            {
                if (item.LineItemSlabs.Any(x => x.Status != Status))
                {
                    Status = "Combined";
                    foreach (PurchaseOrderLineItem i in Items)
                    {
                        i.LineItemSlabs.ForEach(x => x.Status = "Window Opened");
                    }
                    break;
                }
            }

            if (Received != null && Received == true)
                foreach (string choice in new List<string>() { "Partially Received", "Window Closed" })
                    foreach (PurchaseOrderLineItem item in Items)
                        if(item.StatusChoices.Contains(choice))
                        {
                            Status = choice;
                            foreach (PurchaseOrderLineItem i in Items)
                                i.LineItemSlabs.ForEach(x => x.Status = choice);
                            break;
                        }


        }
        public List<VendorProduct> Products { get; set; }
        /// <summary>
        /// Reads the first line only, so Items must not be empty. Setting a non-null product pushes
        /// it into every line, which updates each line's InventoryID and Product.
        /// </summary>
        public VendorProduct SelectedProduct {
            get
            { return Items[0].SelectedProduct; }
            set
            { 
                foreach (PurchaseOrderLineItem item in Items)
                    item.SelectedProduct = value;
            }
        }
        
        public bool CanExpand => true;
        public bool? Received
        {
            get => _received;
            set
            {
                _received = value;
                // True marks every link "Received" without touching Status. False or null marks
                // every link "Not Opened" and sets Status to match, which also hides individual
                // rows.
                if (value == true)
                {
                    foreach (PurchaseOrderLineItem item in Items)
                        item.LineItemSlabs.ForEach(x => x.Status = "Received");
                }

                else
                {
                    foreach (PurchaseOrderLineItem item in Items)
                        item.LineItemSlabs.ForEach(x => x.Status = "Not Opened");

                    Status = "Not Opened";
                }
            }
        }
        public string Status
        {
            get => _status;
            set
            {
                _status = value;
                // Only "Combined" shows individual rows; any other status, null included, hides
                // them.
                ShowIndividualRows = value == "Combined";
            }
        }
        public List<string> StatusChoices { get; private set; } = new List<string>();

        public bool EditDisabled { get; set; }
        public bool CanEdit => !EditDisabled;
        public bool ShowIndividualRows
        {
            get => _showIndividualRows;
            set => _showIndividualRows = value;
        }
        /// <summary>
        /// Flips the flag independently of Status, and the next Status write overrides it.
        /// </summary>
        public void ToggleIndividualRows()
        {
            ShowIndividualRows = !ShowIndividualRows;
        }
        public Measurement Length
        {
            // Items[0] supplies the value shown, so lines of different sizes show only the first
            // line's size. TopLine reads it as well.
            get => Items[0].Length;
            // Slabs with status "Canceled" are skipped here, and each line's own setter skips them
            // as well.
            set
            {
                // Each live slab is written here and then again by the line's setter below. Each
                // line then raises "Length", which item_PropertyChanged forwards, so a group of
                // three lines announces Length three times.
                foreach (PurchaseOrderLineItemSlab lineItemSlab in Items.SelectMany(item => item.DBItem.PurchaseOrderLineItemSlabs
                    .Where(x => x.Status != "Canceled")))
                {
                    lineItemSlab.Slab.Length = (Meter)value;
                }

                foreach (PurchaseOrderLineItem item in Items)
                    item.Length = value;
            }
        }
        public Measurement Width
        {
            get => Items[0].Width;
            set
            {
                foreach (PurchaseOrderLineItemSlab lineItemSlab in Items.SelectMany(item => item.DBItem.PurchaseOrderLineItemSlabs
                    .Where(x => x.Status != "Canceled")))
                {
                    lineItemSlab.Slab.Width = (Meter)value;
                }

                foreach (PurchaseOrderLineItem item in Items)
                    item.Width = value;
            }
        }
        public string Description
        {
            get => Items[0].Description;
            set
            {
                // Each line's setter also copies the text onto its product when that line offers
                // exactly one product.
                foreach (PurchaseOrderLineItemSlab lineItemSlab in Items.SelectMany(item => item.DBItem.PurchaseOrderLineItemSlabs
                    .Where(x => x.Status != "Canceled")))
                {
                    lineItemSlab.Slab.SSDescription = value;
                }

                foreach (PurchaseOrderLineItem item in Items)
                    item.Description = value;
            }
        }
        /// <summary>
        /// Starts at 1. It is the only group property set through SetProperty, so it is the only
        /// one that notifies bindings on its own.
        /// </summary>
        public int Quantity
        {
            get => _quantity;
            set => SetProperty(ref _quantity, value);
        }
        /// <summary>
        /// Built on every read. For example, two lines with Quantity 1 give "(2) L x W - Quantity:
        /// 1", where L and W are formatted by Measurement.
        /// </summary>
        public string TopLine => $"({Items.Count}) {Length} x {Width} - Quantity: {Quantity}";

        public ObservableCollection<PurchaseOrderLineItem> Items { get; private set; } = new ObservableCollection<PurchaseOrderLineItem>();
        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a notice named "Received" triggers the status recalculation. Every notice, that
            // one included, is then raised again by the group under the same name.
            if (e.PropertyName == "Received")
                CalcReceivedStatus();

            OnPropertyChanged(e.PropertyName);
        }

        bool? _received;
        string _status;
        List<string> _statusChoices = new List<string>();
        bool _editDisabled = false;
        bool _showIndividualRows = false;
        int _quantity = 1;

        /// <summary>
        /// A group of order lines sharing one item group, as the receiver scans slabs into it; every
        /// slab of the lines starts in Slabids, waiting to be scanned.
        /// </summary>
        public PurchaseOrderLineItemGroup(string itemGroup, string itemDescription, List<GarteLio.GallevanDatabase.PurchaseOrderLineItem> lines)
        {
            ItemGroup = itemGroup;
            ItemDescription = itemDescription;
            PurchaseOrderLineItem = lines;
            // Links without a SlabUID are skipped, so a line with three links, one of them lacking
            // an id, adds two Guids. The order of the lines is kept.
            Slabids = lines.SelectMany(x => x.PurchaseOrderLineItemSlabs).Where(x => x.SlabUID != null).Select(x => x.SlabUID.Value).ToList();
        }
        public string ItemGroup { get; set; }
        public string ItemDescription { get; set; }
        public List<GarteLio.GallevanDatabase.PurchaseOrderLineItem> PurchaseOrderLineItem { get; private set; } = new List<GarteLio.GallevanDatabase.PurchaseOrderLineItem>();
        public List<Guid> Slabids { get; private set; } = new List<Guid>();
        public List<PurchaseOrderLineItemGroup> data = new List<PurchaseOrderLineItemGroup>();
        public Dictionary<string, List<Slab>> part = new Dictionary<string, List<Slab>>();
    }
}
