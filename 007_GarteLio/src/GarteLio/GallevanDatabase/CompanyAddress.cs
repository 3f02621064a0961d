/*
 * Maps a row of dbo.CompanyAddresses for LINQ to SQL and links it through ContactInfoUID to a
 * ContactInfo row, which holds the actual bill-to and ship-to fields. The unmapped properties read
 * and write those ContactInfo fields directly. The address row itself stores only its keys and a
 * short ID, and every edit made through those properties lands on the linked ContactInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [Linq.Table(Name = "dbo.CompanyAddresses")]
    public class CompanyAddress
    {
        [Key]
        [Linq.Column(IsPrimaryKey = true)]
        public System.Guid CompanyAddressID { get; set; }
        [Linq.Column]
        public System.Guid ContactInfoUID { get; set; }
        /// <summary>
        /// At most 32 characters under the data annotation; LINQ to SQL does not check that length
        /// itself.
        /// </summary>
        [StringLength(32)]
        [Linq.Column]
        public string ID { get; set; }

        /// <summary>
        /// Joins this row's ContactInfoUID to the other table's ContactInfoID; the getters below
        /// read through it with ?. so an address without contact info returns null for every field.
        /// </summary>
        [Linq.Association(ThisKey = "ContactInfoUID", OtherKey = "ContactInfoID", IsForeignKey = true)]
        public virtual ContactInfo ContactInfo { get; set; }
        public virtual ICollection<PurchaseOrder> PurchaseOrders { get; set; }
        public virtual ICollection<PurchaseOrder> PurchaseOrders1 { get; set; }

        // The bill-to and ship-to fields the company address screen edits; they are kept in the
        // address's contact info, which a new address gets on its first write.
        [NotMapped]
        public string Company { get => ContactInfo?.BillToCompany; set => (ContactInfo ??= new ContactInfo()).BillToCompany = value; }
        /// <summary>
        /// Contact is stored only in the first-name field of the contact info, so a full name
        /// written here lands whole in BillToFirst.
        /// </summary>
        [NotMapped]
        public string Contact { get => ContactInfo?.BillToFirst; set => (ContactInfo ??= new ContactInfo()).BillToFirst = value; }
        [NotMapped]
        public string Email { get => ContactInfo?.BillToEmail; set => (ContactInfo ??= new ContactInfo()).BillToEmail = value; }
        [NotMapped]
        public string Fax { get => ContactInfo?.BillToFax; set => (ContactInfo ??= new ContactInfo()).BillToFax = value; }
        [NotMapped]
        public string Phone { get => ContactInfo?.BillToPhone; set => (ContactInfo ??= new ContactInfo()).BillToPhone = value; }
        /// <summary>
        /// Only the first address line, BillToAddress1, is exposed here.
        /// </summary>
        [NotMapped]
        public string Address { get => ContactInfo?.BillToAddress1; set => (ContactInfo ??= new ContactInfo()).BillToAddress1 = value; }
        [NotMapped]
        public string City { get => ContactInfo?.BillToCity; set => (ContactInfo ??= new ContactInfo()).BillToCity = value; }
        [NotMapped]
        public string State { get => ContactInfo?.BillToState; set => (ContactInfo ??= new ContactInfo()).BillToState = value; }
        [NotMapped]
        public string ZipCode { get => ContactInfo?.BillToPostalCode; set => (ContactInfo ??= new ContactInfo()).BillToPostalCode = value; }
        /// <summary>
        /// The ship-to group mirrors the bill-to group field for field, with the same creation of
        /// ContactInfo on the first set, so whichever group is written first creates the one
        /// ContactInfo both groups share.
        /// </summary>
        [NotMapped]
        public string ShipToCompany { get => ContactInfo?.ShipToCompany; set => (ContactInfo ??= new ContactInfo()).ShipToCompany = value; }
        [NotMapped]
        public string ShipToContact { get => ContactInfo?.ShipToFirst; set => (ContactInfo ??= new ContactInfo()).ShipToFirst = value; }
        [NotMapped]
        public string ShipToEmail { get => ContactInfo?.ShipToEmail; set => (ContactInfo ??= new ContactInfo()).ShipToEmail = value; }
        [NotMapped]
        public string ShipToFax { get => ContactInfo?.ShipToFax; set => (ContactInfo ??= new ContactInfo()).ShipToFax = value; }
        [NotMapped]
        public string ShipToPhone { get => ContactInfo?.ShipToPhone; set => (ContactInfo ??= new ContactInfo()).ShipToPhone = value; }
        [NotMapped]
        public string ShipToAddress { get => ContactInfo?.ShipToAddress1; set => (ContactInfo ??= new ContactInfo()).ShipToAddress1 = value; }
        [NotMapped]
        public string ShipToCity { get => ContactInfo?.ShipToCity; set => (ContactInfo ??= new ContactInfo()).ShipToCity = value; }
        [NotMapped]
        public string ShipToState { get => ContactInfo?.ShipToState; set => (ContactInfo ??= new ContactInfo()).ShipToState = value; }
        [NotMapped]
        public string ShipToZipCode { get => ContactInfo?.ShipToPostalCode; set => (ContactInfo ??= new ContactInfo()).ShipToPostalCode = value; }
        /// <summary>
        /// The plant of the ship-to address; the contact info has no column for it.
        /// </summary>
        [NotMapped]
        public string ShipToPlant { get; set; }
    }
}
