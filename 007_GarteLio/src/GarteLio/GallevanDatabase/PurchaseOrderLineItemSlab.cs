using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using GarviZo.Unit;

namespace GarteLio.GallevanDatabase
{
    public class PurchaseOrderLineItemSlab
    {
        public Guid PurchaseOrderLineItemSlabID { get; set; }
        /// <summary>
        /// Both keys are nullable, so a link row may exist before either the line item or the slab
        /// is attached.
        /// </summary>
        public Guid? PurchaseOrderLineItemUID { get; set; }


        public Guid? SlabUID { get; set; }
        /// <summary>
        /// New links start unreceived.
        /// </summary>
        public bool Received { get; set; } = false;


        [ForeignKey("PurchaseOrderLineItemUID")]
        public virtual PurchaseOrderLineItem PurchaseOrderLineItem { get; set; }
        [ForeignKey("SlabUID")]
        public virtual Slab Slab { get; set; }

        /// <summary>
        /// The receiving status ("Received", "Not Opened", "Canceled"...) and length the inventory
        /// receiver gives the link; the table has no columns for them, so they hold only in memory.
        /// </summary>
        [NotMapped]
        public string Status { get; set; }

        [NotMapped]
        public Meter Length { get; set; }
    }
}
