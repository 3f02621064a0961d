/*
 * Presents one stored order line for data binding, paired with the vendor products and status
 * choices the caller passes in. Choosing a product copies its id and name into InventoryID and
 * Product, which notify bindings. Length, Width and Description read from the line's single slab
 * link and write through to the linked slabs, and also to the chosen product when only one product
 * is offered. Each of those setters then raises its own change notice, which
 * PurchaseOrderLineItemGroup forwards.
 */
using GarviZo;
using GarviZo.Unit;
using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace InventoryReceiver.ViewModel
{
    /// <summary>
    /// Wraps one database order line. Length, Width and Description read and write the slabs linked
    /// to that line; a canceled slab keeps its own.
    /// </summary>
    public class PurchaseOrderLineItem : BindableBase
    {
        public bool IsInDatabase => DBItem != null;

        public PurchaseOrderLineItem() { }
        public PurchaseOrderLineItem(GarteLio.GallevanDatabase.PurchaseOrderLineItem dbLineItem,
            List<string> statusChoices, List<VendorProduct> products, bool received = false)
        {
            // The stored line has to be set first, because every slab-based member reads its slab
            // collection through this field.
            lineItem = dbLineItem;
            
            StatusChoices = statusChoices;

            // Products has to be filled before the selection below, because CanSelectProduct
            // counts it. When ProductUID is null and the list is empty, products[0] throws, so
            // callers pass at least one product in that case.
            Products = new ObservableCollection<VendorProduct>(products);

            // A stored product id with no matching product leaves SelectedProduct null, and
            // InventoryID and Product keep their defaults.
            if (lineItem.ProductUID != null)
                SelectedProduct = products.FirstOrDefault(x => x.ProductID == lineItem.ProductUID);

            else SelectedProduct = CanSelectProduct ? products.FirstOrDefault(): products[0];
        }

        /// <summary>
        /// Canceled links are dropped before projecting to Slab, so setters that loop over this
        /// list leave canceled slabs alone. The list is built again on every read.
        /// </summary>
        public List<Slab> Slabs =>
            lineItem.PurchaseOrderLineItemSlabs.Where(x => x.Status != "Canceled").Select(x => x.Slab).ToList();

        /// <summary>
        /// Holds every link, canceled ones included, unlike Slabs.
        /// </summary>
        public List<PurchaseOrderLineItemSlab> LineItemSlabs => 
            lineItem.PurchaseOrderLineItemSlabs.ToList();
        public ObservableCollection<VendorProduct> Products { get; private set; } = new ObservableCollection<VendorProduct>();
        public VendorProduct SelectedProduct
        {
            get => _selectedProduct;
            // Setting null clears the selection but leaves InventoryID and Product at their last
            // values.
            set
            {
                _selectedProduct = value;
                if (value != null)
                {
                    InventoryID = _selectedProduct.ProductID.ToString();
                    Product = _selectedProduct.Name;
                }
            }
        }
        /// <summary>
        /// True only with two or more products; CannotSelectProduct is its inverse.
        /// </summary>
        public bool CanSelectProduct => Products.Count > 1;
        public bool CannotSelectProduct => !CanSelectProduct;

        public string InventoryID
        {
            get => _inventoryId;
            set => SetProperty(ref _inventoryId, value);
        }
        public string Product
        {
            get => _product;
            set => SetProperty(ref _product, value);
        }

        public GarteLio.GallevanDatabase.PurchaseOrderLineItem DBItem => lineItem;
        public bool EditDisabled
        {
            get => _editDisabled;
            set => _editDisabled = value;
        }
        public List<string> StatusChoices { get; private set; } = new List<string>();

        public Measurement Length
        {
            // A value appears only when the line has exactly one slab link, and it is read from
            // that slab even if the link is canceled. With zero links, or with two, an empty
            // Measurement comes back.
            get => lineItem.PurchaseOrderLineItemSlabs.Count == 1 ?
                new Measurement(lineItem.PurchaseOrderLineItemSlabs.First().Slab.Length) :
                new Measurement();
            set
            {
                // When a single product is offered, the value is also stored on that product,
                // converted through Meter.Feet.
                if (Products.Count == 1)
                    _selectedProduct.Length = Meter.Feet((Meter)value);

                // A single live link gets both its slab and the link row's own Length set.
                // Otherwise every live slab from Slabs is written.
                if (lineItem.PurchaseOrderLineItemSlabs.Count == 1 && lineItem.PurchaseOrderLineItemSlabs.First().Status != "Canceled")
                {
                    lineItem.PurchaseOrderLineItemSlabs.First().Slab.Length = (Meter)value;
                    lineItem.PurchaseOrderLineItemSlabs.First().Length = (Meter)value;
                }

                
                else foreach (Slab slab in Slabs)
                        slab.Length = (Meter)value;

                // Writes every slab that is not canceled again whatever the count, so they all end up
                // with the same length.
                foreach (PurchaseOrderLineItemSlab lineItemSlab in lineItem.PurchaseOrderLineItemSlabs.Where(x => x.Status != "Canceled"))
                    lineItemSlab.Slab.Length = (Meter)value;

                // Raised with the caller's member name, here "Length", which the group forwards.
                OnPropertyChanged();

            }
        }
        public Measurement Width
        {
            get => lineItem.PurchaseOrderLineItemSlabs.Count == 1 ? 
                new Measurement(lineItem.PurchaseOrderLineItemSlabs.First().Slab.Width) :
                new Measurement();
            set
            {
                if (Products.Count == 1)
                    _selectedProduct.Width = Meter.Feet((Meter)value);

                // Follows the same pattern as Length, but only the slab's Width is written, not a
                // field on the link row.
                if (lineItem.PurchaseOrderLineItemSlabs.Count == 1 && lineItem.PurchaseOrderLineItemSlabs.First().Status != "Canceled")
                {
                    lineItem.PurchaseOrderLineItemSlabs.First().Slab.Width = (Meter)value;
                }
                else foreach (Slab slab in Slabs)
                    slab.Width = (Meter)value;

                OnPropertyChanged();
            }
        }
        public string Description
        {
            // Returns an empty string unless the line has exactly one slab link.
            get => lineItem.PurchaseOrderLineItemSlabs.Count == 1 ?
                lineItem.PurchaseOrderLineItemSlabs.First().Slab.SSDescription :
                "";
            set
            {
                if (Products.Count == 1)
                    _selectedProduct.Description = value;

                if (lineItem.PurchaseOrderLineItemSlabs.Count == 1 && lineItem.PurchaseOrderLineItemSlabs.First().Status != "Canceled")
                {
                    lineItem.PurchaseOrderLineItemSlabs.First().Slab.SSDescription = value;
                }
                else foreach (Slab slab in Slabs)
                        slab.SSDescription = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null after the parameterless constructor; in that state the slab-based members throw
        /// NullReferenceException on first use.
        /// </summary>
        GarteLio.GallevanDatabase.PurchaseOrderLineItem lineItem;
        VendorProduct _selectedProduct;
        string _product, _inventoryId;
        bool _editDisabled = false;
    }
}
