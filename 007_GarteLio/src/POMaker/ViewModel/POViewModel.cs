/*
 * Holds one purchase order for editing: its number, contacts, dates, shipping, terms, tax, note
 * and line items, with sums the view binds to. Items enter through AddProduct and leave through
 * RemoveProduct, which attach and detach a handler on each item's PropertyChanged. A change to an
 * item's total re-raises the sums, and a change to its IsHidden rebuilds the visible list.
 * SubTotal and Total are computed from the visible list on each read, so hidden items add nothing
 * to the order's amounts.
 */
using POMaker.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Prism.Mvvm;

namespace POMaker.ViewModel
{
    public class POViewModel : BindableBase
    {
        public POViewModel()
        {
            // Subscribing once here means every add, remove or clear of the item list rebuilds the
            // visible list.
            internalProductList.CollectionChanged += OnProductListChanged;
        }

        #region Error Checking

        public bool Valid
        {
            get
            {
                bool valid = true;

                return valid;
            }
        }

        /// <summary>
        /// Null while the order is valid.
        /// </summary>
        public string Error
        {
            get { return Valid ? null : "The purchase order is not valid."; }
        }

        /// <summary>
        /// Empties the order for a new one: no items, number, contacts, terms, tax or note.
        /// </summary>
        public void Clear()
        {
            // ToList takes a copy first, because removing from internalProductList while
            // enumerating it directly would throw. Going through RemoveProduct also detaches each
            // item's handler.
            foreach (PurchaseOrderItem product in internalProductList.ToList())
                RemoveProduct(product);
            UniqueID = Guid.Empty;
            PONumber = null;
            BillTo = null;
            Vendor = null;
            ShipTo = null;
            ShippingMethod = null;
            Terms = null;
            Tax = 0;
            TaxDisplay = null;
            Note = null;
            DeliveryDate = DateTime.Now;
        }

        #endregion

        void OnProductListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The visible list is rebuilt before notifying, so bindings that re-read the view
            // model see the new items and sums.
            UpdateVisibleProducts();
            RaisePropertyChanged("");
        }

        /// <summary>
        /// An order read from the database has its ID; a new one has none yet.
        /// </summary>
        public bool ExistsInDB { get { return UniqueID != Guid.Empty; } }

        public Guid UniqueID
        {
            get { return _UniqueID; }
            set { SetProperty(ref _UniqueID, value); }
        }

        //date of PO creation
        public DateTime Date { get; } = DateTime.Now;

        public DateTime DeliveryDate
        {
            get { return _DeliveryDate; }
            set { SetProperty(ref _DeliveryDate, value); }
        }

        public string PONumber
        {
            get { return _PONumber; }
            set { SetProperty(ref _PONumber, value); }
        }

        public ContactViewModel BillTo
        {
            get { return _BillTo; }
            set { SetProperty(ref _BillTo, value); }
        }

        public ContactViewModel Vendor
        {
            get { return _Vendor; }
            set { SetProperty(ref _Vendor, value); }
        }

        public ContactViewModel ShipTo
        {
            get { return _ShipTo; }
            set { SetProperty(ref _ShipTo, value); }
        }

        /// <summary>
        /// Shipping method as a string
        /// </summary>
        public string ShippingMethod
        {
            get { return _ShippingMethod; }
            set { SetProperty(ref _ShippingMethod, value); }
        }

        //Terms for PO, typically ddxxx -- d in days (ie 30 days) or xxx percentages 1% 10 Net 27
        public string Terms
        {
            get { return _Terms; }
            set { SetProperty(ref _Terms, value); }
        }

        public void AddProduct(PurchaseOrderItem product)
        {
            // Each call subscribes again, so adding the same item twice lists it twice and hears
            // its changes twice.
            product.PropertyChanged += OnProductChange;
            internalProductList.Add(product);
        }

        public void ClearProducts()
        {
            internalProductList.Clear();
        }

        /// <summary>
        /// Returns read-only view of products, including any hidden
        /// </summary>
        public ReadOnlyObservableCollection<PurchaseOrderItem> AllProducts
        {
            // A new wrapper is made on each read, but it wraps the live collection and so reflects
            // later adds and removes.
            get { return new ReadOnlyObservableCollection<PurchaseOrderItem>(internalProductList); }
        }

        /// <summary>
        /// Returns read-only view of only visible products
        /// </summary>
        public ReadOnlyObservableCollection<PurchaseOrderItem> VisibleProducts
        {
            get { return new ReadOnlyObservableCollection<PurchaseOrderItem>(internalVisibleList); }
        }
        void UpdateVisibleProducts()
        {
            // A new collection replaces the old one, so a VisibleProducts wrapper fetched earlier
            // keeps showing the old items. Raising VisibleProducts below lets bindings fetch a
            // wrapper over the new list.
            internalVisibleList = new ObservableCollection<PurchaseOrderItem>(
                internalProductList.Where(i => i.IsHidden == false));

            RaisePropertyChanged(nameof(VisibleProducts));
            RaisePropertyChanged(nameof(SubTotalText));
            RaisePropertyChanged(nameof(SubTotal));
            RaisePropertyChanged(nameof(TaxDisplay));
            RaisePropertyChanged(nameof(TotalText));
            RaisePropertyChanged(nameof(Total));
        }

        public string SubTotalText => $"${SubTotal:F2}";
        /// <summary>
        /// Only visible items count: items with totals 360.00 and 40.00, with the second hidden,
        /// give a subtotal of 360.00.
        /// </summary>
        public decimal SubTotal => internalVisibleList.Sum(i => i.Total);
        public double Tax
        {
            get { return _Tax; }
            // Prism runs the callback only when the tax actually changes, so Total and TotalText
            // are re-read only then.
            set { SetProperty(ref _Tax, value, () => { RaisePropertyChanged(nameof(TotalText)); RaisePropertyChanged(nameof(Total)); }); }
        }
        public string TaxDisplay
        {
            get { return _TaxDisplay; }
            set { SetProperty(ref _TaxDisplay, value); }
        }
        public string TotalText => $"${Total:F2}";
        /// <summary>
        /// Tax is added as an amount, not applied as a rate: a subtotal of 360.00 with a tax of
        /// 25.20 gives 385.20, which TotalText shows as $385.20.
        /// </summary>
        public decimal Total => SubTotal + (decimal)Tax;

        public string Note
        {
            get { return _Note; }
            set { SetProperty(ref _Note, value); }
        }

        #region Private Stuff


        public void RemoveProduct(PurchaseOrderItem removedProduct)
        {
            removedProduct.PropertyChanged -= OnProductChange;
            internalProductList.Remove(removedProduct);
        }

        void OnProductChange(object sender, PropertyChangedEventArgs e)
        {
            // Other item properties, such as Description or OurName, pass through without any
            // effect on the order.
            switch (e.PropertyName)
            {
                case "TotalText":
                case "UnitPrice":
                case "Total":
                    RaisePropertyChanged(nameof(SubTotalText));
                    RaisePropertyChanged(nameof(SubTotal));
                    RaisePropertyChanged(nameof(TaxDisplay));
                    RaisePropertyChanged(nameof(TotalText));
                    RaisePropertyChanged(nameof(Total));
                    break;
                case nameof(PurchaseOrderItem.IsHidden):
                    // Hiding or showing an item changes which totals SubTotal sums, so the visible
                    // list is rebuilt and the sums are re-raised.
                    UpdateVisibleProducts();
                    break;
            }
        }

        Guid _UniqueID;
        ObservableCollection<PurchaseOrderItem> internalProductList = new ObservableCollection<PurchaseOrderItem>();
        ObservableCollection<PurchaseOrderItem> internalVisibleList = new ObservableCollection<PurchaseOrderItem>();
        string _Terms;
        double _Tax;
        string _TaxDisplay;
        string _ShippingMethod;

        /// <summary>
        /// The delivery date starts at construction time, the same value Clear resets it to.
        /// </summary>
        DateTime _DeliveryDate = DateTime.Now;
        string _PONumber;

        ContactViewModel _BillTo;
        ContactViewModel _Vendor;
        ContactViewModel _ShipTo;

        string _Note;


        #endregion
    }
}
