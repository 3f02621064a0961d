/*
 * Holds one slab line of a purchase order item for binding: its inventory and source IDs, the slab
 * and link-row IDs, and a hidden flag, each raising a change notification through Prism's
 * SetProperty when set to a new value. It is built either from an inventory ID alone or from a
 * stored order's link row, and PurchaseOrderItem reads IsHidden to decide which lines it shows.
 */
using GarviZo.Unit;
using POMaker.ViewModel;
using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System;
using System.Security.Cryptography;

namespace POMaker.Model
{
    public class ProductOrderSlabModel : BindableBase
    {
        PurchaseOrderLineItemSlab slab;
        string inventoryId;
        string sourceId;
        /// <summary>
        /// Both IDs stay Guid.Empty for a slab known only by its inventory ID.
        /// </summary>
        Guid slabId;
        Guid lineItemSlabId;

        public ProductOrderSlabModel(string inventoryID)
        {
            inventoryId = inventoryID;
        }

        /// <summary>
        /// A slab line of a stored order: its link row, the slab and the slab's IDs.
        /// </summary>
        public ProductOrderSlabModel(PurchaseOrderLineItemSlab item)
        {
            slab = item;
            lineItemSlabId = item.PurchaseOrderLineItemSlabID;
            // A link row with no slab UID gives Guid.Empty, the same as a line built from an
            // inventory ID alone.
            slabId = item.SlabUID ?? Guid.Empty;
            // With no slab loaded on the link row, both the inventory and source IDs stay null.
            inventoryId = item.Slab?.InventoryID;
            sourceId = item.Slab?.SourceID;
        }

        #region Visibility

        public string InventoryID
        {
            get { return inventoryId; }
            set { SetProperty(ref inventoryId, value); }
        }

        public string SourceID
        {
            get { return sourceId; }
            set { SetProperty(ref sourceId, value); }
        }

        public Guid SlabID
        {
            get {
                return slabId; }
            set { SetProperty(ref slabId, value); }
        }

        public Guid LineItemSlabID
        {
            get
            {
                return lineItemSlabId;
            }
            set { SetProperty(ref lineItemSlabId, value); }
        }

        private bool isHidden = false;
        public bool IsHidden { get { return isHidden; }
            set { SetProperty(ref isHidden, value); }
        }

        #endregion

    }
}
