/*
 * Models one line item of a purchase order: the chosen vendor product, its descriptive fields,
 * size, quantity, price and total, plus the slab lines under it. Choosing a product through
 * SelectedProduct copies the product's description, name, cost and thumbnail into the item.
 * Changes to Quantity or UnitPrice recompute Total, which the order view model watches to refresh
 * its sums. Slab lines are held in one list of all lines and mirrored into VisibleProducts, which
 * keeps only the lines that are not hidden. Hiding the item hides every line and raises IsHidden.
 * The product choices come from one static collection shared by every item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using GarviZo.Unit;
using Prism.Mvvm;
using POMaker.ViewModel;
using GarteLio.GallevanDatabase;
using System.IO.Packaging;

namespace POMaker.Model
{
    public class PurchaseOrderItem : BindableBase
    {
        bool IsUpdating = false;

        public bool CanEdit
        {
            get { return canEdit; }
            set { SetProperty(ref canEdit, value); }
        }

        /// <summary>
        /// The given list becomes the item's own slab list without being copied, so later changes
        /// to it change the item's lines. With no list, the item starts with no lines.
        /// </summary>
        public PurchaseOrderItem(GallevanDBDataContext database, List<ProductOrderSlabModel> poItemLines = null)
        {
            visibleSlabsModels = poItemLines ?? new List<ProductOrderSlabModel>();
            visibleProducts = new ObservableCollection<ProductOrderSlabModel>(visibleSlabsModels);
        }

        /// <summary>
        /// An item is hidden when it has slab lines and every one of them is hidden; hiding or
        /// showing the item hides or shows all its slab lines.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                // With no slab lines the item reads as not hidden, so an empty item stays in the
                // order's visible list. With two lines of which only one is hidden, the item is
                // also not hidden.
                return visibleSlabsModels.Count > 0 && visibleSlabsModels.TrueForAll(p => p.IsHidden);
            }
            set
            {
                // Returning early on an unchanged state keeps the item from raising IsHidden,
                // which would make the order view model rebuild its visible list.
                if (value == IsHidden)
                    return;
                visibleSlabsModels.ForEach(p => p.IsHidden = value);
                UpdateProducts();
                // With no name given, this raises IsHidden; POViewModel answers by rebuilding its
                // visible items and totals.
                RaisePropertyChanged();
            }
        }

        public BitmapSource Thumbnail
        {
            get { return thumbnail; }
            private set { SetProperty(ref thumbnail, value, nameof(Thumbnail)); }
        }
        BitmapSource thumbnail;

        void UpdateThumb()
        {
            // A null selected product, or a product without a thumbnail, clears the thumbnail.
            Thumbnail = SelectedProduct?.Product?.Thumbnail;
        }

        string GetBase64Thumbnail(string inventoryId)
        {
            return null;
        }

        public ObservableCollection<Property> Properties
        {
            get
            {
                return IProperties;
            }
        }

        public void SetProperties(List<Property> properties)
        {
            // The collection is refilled in place, so bindings to Properties keep the same
            // instance. A null list leaves it empty.
            IProperties.Clear();
            properties?.ForEach(IProperties.Add);
        }

        public int Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                // SetProperty raises PropertyChanged only when the value differs. The order view
                // model does not listen for Quantity; the new total it gives moves the order
                // totals.
                if (SetProperty(ref _quantity, value))
                    UpdateTotal();
            }
        }

        /// <summary>
        /// The item total is its quantity at the unit price: 3 at 120.00 give 360.00.
        /// </summary>
        void UpdateTotal()
        {
            Total = Quantity * UnitPrice;
        }

        /// <summary>
        /// Holds every slab line, hidden ones included, through a read-only wrapper over the item's
        /// own list.
        /// </summary>
        public ReadOnlyCollection<ProductOrderSlabModel> Products { get { return visibleSlabsModels.AsReadOnly(); } }

        public ObservableCollection<ProductOrderSlabModel> VisibleProducts => visibleProducts;

        /// <summary>
        /// Refills VisibleProducts, in place, with the slab lines that are not hidden.
        /// </summary>
        void UpdateProducts()
        {
            // The collection is cleared and refilled rather than replaced, so the same
            // VisibleProducts instance stays bound.
            visibleProducts.Clear();
            foreach (ProductOrderSlabModel product in visibleSlabsModels)
                if (!product.IsHidden)
                    visibleProducts.Add(product);
        }

        public VendorProductViewModel SelectedProduct
        {
            get { return _Product; }
            set
            {
                if (SetProperty(ref _Product, value))
                    UpdateDefaults();
            }
        }

        public string Description
        {
            get { return _Description; }
            set { SetProperty(ref _Description, value); }
        }

        public string OurName
        {
            get { return _OurName; }
            set { SetProperty(ref _OurName, value); }
        }

        /// <summary>
        /// A newly chosen vendor product fills the item's description, name, price and
        /// thumbnail from the product.
        /// </summary>
        void UpdateDefaults()
        {
            VendorProduct product = SelectedProduct?.Product;
            // IsUpdating stops a nested call from starting while the defaults are being written.
            if (product == null || IsUpdating)
                return;

            IsUpdating = true;
            Description = product.Description;
            OurName = product.CommonName;
            // A product with no cost sets the price to 0; a price change through UnitPrice also
            // recomputes Total.
            UnitPrice = product.Cost ?? 0;
            UpdateThumb();
            IsUpdating = false;
        }

        string GetThumbnailBase64(VendorProduct product)
        {
            return null;
        }


        public Meter Length
        {
            get { return _Length; }
            set { SetProperty(ref _Length, value); }
        }
        public Meter Width
        {
            get { return _Width; }
            set { SetProperty(ref _Width, value); }
        }
        public decimal UnitPrice
        {
            get { return _UnitPrice; }
            set
            {
                if (SetProperty(ref _UnitPrice, value))
                    UpdateTotal();
            }
        }
        public decimal Total
        {
            get { return _Total; }
            set { SetProperty(ref _Total, value); }
        }

        public string SelectedUnits
        {
            get { return selectedUnits; }
            set { SetProperty(ref selectedUnits, value); }
        }
        public List<string> Units
        {
            get
            {
                return units;
            }
        }

        public ObservableCollection<VendorProductViewModel> ProductChoices
        {
            get
            {
                return SelectableProducts;
            }
        }

        /// <summary>
        /// This collection is static, so ProductChoices returns the same collection for every item,
        /// and filling it once offers the choices to all items.
        /// </summary>
        public static ObservableCollection<VendorProductViewModel> SelectableProducts { get; set; } = new ObservableCollection<VendorProductViewModel>();

        List<string> units;
        ObservableCollection<Property> IProperties = new ObservableCollection<Property>();
        Meter _Length;
        Meter _Width;
        int _quantity;
        List<ProductOrderSlabModel> visibleSlabsModels;
        public ObservableCollection<ProductOrderSlabModel> visibleProducts;
        VendorProductViewModel _Product;
        string _Description;
        string _OurName;
        decimal _UnitPrice;
        decimal _Total;

        /// <summary>
        /// Units default to "ft". Changing them sets only this string and leaves Length and Width
        /// as they are.
        /// </summary>
        public string selectedUnits = "ft";
        bool canEdit;

        public class Property
        {
            public string PropertyName { get;private set; }
            public string PropertyValue { get; set; }

            public Property(string propertyName, string propertyValue)
            {
                PropertyName = propertyName;
                PropertyValue = propertyValue;
            }
        }
    }
}
