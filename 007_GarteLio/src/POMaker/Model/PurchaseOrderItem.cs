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
        /// The passed list becomes the backing list as is, with no copy. VisibleProducts is filled
        /// from it once, here, so later changes to that list do not show up in VisibleProducts.
        /// </summary>
        public PurchaseOrderItem(GallevanDBDataContext database, List<ProductOrderSlabModel> poItemLines = null)
        {
            // A null argument gives an item with no slab lines instead of a null list.
            visibleSlabsModels = poItemLines ?? new List<ProductOrderSlabModel>();
            visibleProducts = new ObservableCollection<ProductOrderSlabModel>(visibleSlabsModels);
        }

        public bool IsHidden
        {
            get
            {
                return false;
            }
            set { }
        }

        public BitmapSource Thumbnail
        {
            get { return thumbnail; }
            private set { SetProperty(ref thumbnail, value, nameof(Thumbnail)); }
        }
        BitmapSource thumbnail;

        void UpdateThumb()
        {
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
                // model does not listen for Quantity, so only a Total or UnitPrice change moves
                // the order totals.
                SetProperty(ref _quantity, value);
            }
        }

        void UpdateTotal()
        {
        }

        public ReadOnlyCollection<ProductOrderSlabModel> Products { get { return null; } }

        public ObservableCollection<ProductOrderSlabModel> VisibleProducts => visibleProducts;

        void UpdateProducts()
        {

        }

        public VendorProductViewModel SelectedProduct
        {
            get { return _Product; }
            set { SetProperty(ref _Product, value); }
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

        void UpdateDefaults()
        {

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
            // Raising "UnitPrice" makes the owning order view model refresh its subtotal and
            // total.
            set { SetProperty(ref _UnitPrice, value); }
        }
        public decimal Total
        {
            get { return _Total; }
            // Raising "Total" makes the owning order view model refresh its subtotal and total.
            // The order subtotal sums this value directly, so whatever is stored here is what gets
            // counted.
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
                return null;
            }
        }

        /// <summary>
        /// Static, so every purchase order item shares one list of selectable products. Changing it
        /// affects all items at once.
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
        /// Units start as "ft" until another choice is selected.
        /// </summary>
        public string selectedUnits = "ft";
        bool canEdit;

        /// <summary>
        /// The name is fixed at construction and only the value can be edited afterwards.
        /// </summary>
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
