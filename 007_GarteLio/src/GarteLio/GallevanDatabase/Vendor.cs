using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// A supplier of slab products, with the contact it is reached at.
    /// </summary>
    [Linq.Table(Name = "dbo.Vendors")]
    public class Vendor
    {
        [Key]
        [Linq.Column(IsPrimaryKey = true)]
        public Guid VendorUID { get; set; }

        [Linq.Column]

        public Guid ContactID { get; set; }

        [StringLength(32)]
        [Linq.Column]
        public string ID { get; set; }

        [ForeignKey("ContactID")]
        public virtual ContactInfo ContactInfo { get; set; }

        public virtual ICollection<VendorProduct> VendorProducts { get; set; }

        public virtual ICollection<PurchaseOrder> PurchaseOrders { get; set; }

        /// <summary>
        /// The vendor's contacts: the one contact it is reached at.
        /// </summary>
        [NotMapped]
        public List<Contact> ListOfContacts => new List<Contact> { new Contact(this) };

        /// <summary>
        /// The vendor's key code that inventory receiving passes to ReceiveInventoryByPurchaseOrder;
        /// the vendor table has no column for it, so it holds only in memory.
        /// </summary>
        [NotMapped]
        public int KeyCode { get; set; }
    }
}
