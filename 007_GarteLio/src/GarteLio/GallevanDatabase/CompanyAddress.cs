using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
namespace GarteLio.GallevanDatabase
{
    public class CompanyAddress
    {
        [Key]
        public System.Guid CompanyAddressID { get; set; }
        public System.Guid ContactInfoUID { get; set; }
        /// <summary>
        /// At most 32 characters when validated.
        /// </summary>
        [StringLength(32)]
        public string ID { get; set; }

        /// <summary>
        /// Virtual navigation properties let Entity Framework lazy-load related rows through
        /// proxies.
        /// </summary>
        public virtual ContactInfo ContactInfo { get; set; }
        public virtual ICollection<PurchaseOrder> PurchaseOrders { get; set; }
        /// <summary>
        /// A second collection of purchase orders, so an address can be linked to orders through
        /// two separate relationships.
        /// </summary>
        public virtual ICollection<PurchaseOrder> PurchaseOrders1 { get; set; }
    }
}
