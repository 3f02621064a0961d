/*
 * Holds one contact record: a shipping set and a billing set of company, name, address, phone,
 * fax, email and web columns, mapped both by data-annotation attributes and by LINQ to SQL
 * attributes. The BillingAddressMatches flag decides whether billing follows shipping. The Billing
 * view then returns the shipping details, and changing the flag raises change notifications for
 * every bill-to member so bound views re-read them. The private fields hold view state that is not
 * stored in any column, and the virtual collections link the record to the addresses, customers,
 * resellers and vendors that use it.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// The schema attribute names the table for data-annotation mapping, while the LINQ to SQL
    /// attribute names the same table with its dbo schema.
    /// </summary>
    [Table("ContactInfo")]
    [Linq.Table(Name = "dbo.ContactInfo")]
    public class ContactInfo : BindableBase
    {
        /// <summary>
        /// None of these fields is a column; they back the NotMapped members below.
        /// </summary>
        private ContactDetails tempBilling;
        private ContactDetails tempShipping;
        private string tempShipToCompany;
        private bool tempBillingAddressMatches;

        public ContactInfo()
        {
        }

        private ContactInfo(ContactInfo contactInfo)
        {
        }

        public ContactInfo(CompanyAddress companyAddress)
        {
        }

        public ContactInfo(Vendor vendor)
        {
        }

        [NotMapped]
        public string ID
        {
            // The getter reads the mapped ShipToCompany column, not the private field the setter
            // writes.
            get => ShipToCompany;
            private set
            {
                // Prism's SetProperty stores the value and raises ID changed only when the value
                // differs.
                SetProperty(ref tempShipToCompany, value);

                // While billing mirrors shipping, the name is copied into ShipToCompany and
                // BillToCompany is announced, because the bill-to company shown is meant to follow
                // the ship-to one.
                if (BillingAddressMatches)
                {
                    ShipToCompany = value;
                    RaisePropertyChanged(() => BillToCompany);
                }
            }
        }

        [NotMapped]
        public ContactDetails TrueBilling => tempBilling;

        /// <summary>
        /// When the flag is set this returns the very object Shipping returns, so anything read or
        /// edited through Billing is the shipping details; TrueBilling always gives the separate
        /// billing set.
        /// </summary>
        [NotMapped]
        public ContactDetails Billing => BillingAddressMatches ? Shipping : tempBilling;

        [NotMapped]
        public ContactDetails Shipping => tempShipping;
        [NotMapped]
        public bool BillingAddressMatches
        {
            get => tempBillingAddressMatches;
            set
            {
                // SetProperty returns false for an unchanged value, so setting the same flag twice
                // raises nothing the second time.
                if (SetProperty(ref tempBillingAddressMatches, value))
                {
                    // The bill-to columns are plain auto-properties that do not read the flag, so
                    // these notifications only make bindings re-read them.
                    RaisePropertyChanged(() => BillToCompany);
                    RaisePropertyChanged(() => BillToFirst);
                    RaisePropertyChanged(() => BillToLast);
                    RaisePropertyChanged(() => BillToAddress1);
                    RaisePropertyChanged(() => BillToAddress2);
                    RaisePropertyChanged(() => BillToCity);
                    RaisePropertyChanged(() => BillToState);
                    RaisePropertyChanged(() => BillToPostalCode);
                    RaisePropertyChanged(() => BillToCountry);
                    RaisePropertyChanged(() => BillToPhone);
                    RaisePropertyChanged(() => BillToFax);
                    RaisePropertyChanged(() => BillToEmail);
                    RaisePropertyChanged(() => BillToWeb);
                    RaisePropertyChanged(() => Billing);
                    RaisePropertyChanged(() => BillToIsUnique);
                }
            }
        }

        /// <summary>
        /// Always the negation of BillingAddressMatches; it has no backing field, so its change is
        /// raised from that flag's setter.
        /// </summary>
        public bool BillToIsUnique => !BillingAddressMatches;

        private void SyncShipInfoToBilling()
        {
        }

        /// <summary>
        /// ContactInfoID is the key; Customer points here through its ContactInfoUID association.
        /// </summary>
        [Linq.Column(IsPrimaryKey = true)]

        public Guid ContactInfoID { get; set; }

        /// <summary>
        /// Each ship-to column has the same length limit as its bill-to twin: 64 for company,
        /// address lines and email, 32 for names, city, state, country, phone and fax, 16 for
        /// postal code, 256 for web.
        /// </summary>
        [StringLength(64)]
        [Linq.Column]
        public string ShipToCompany { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string ShipToFirst { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string ShipToLast { get; set; }
        [StringLength(64)]
        [Linq.Column]
        public string ShipToAddress1 { get; set; }
        [StringLength(64)]
        [Linq.Column]
        public string ShipToAddress2 { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string ShipToCity { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string ShipToState { get; set; }
        [StringLength(16)]
        [Linq.Column]
        public string ShipToPostalCode { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string ShipToCountry { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string ShipToPhone { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string ShipToFax { get; set; }
        [StringLength(64)]
        [Linq.Column]
        public string ShipToEmail { get; set; }
        [StringLength(256)]
        [Linq.Column]
        public string ShipToWeb { get; set; }

        [StringLength(64)]
        [Linq.Column]
        public string BillToCompany { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string BillToFirst { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string BillToLast { get; set; }
        [StringLength(64)]
        [Linq.Column]
        public string BillToAddress1 { get; set; }
        [StringLength(64)]
        [Linq.Column]
        public string BillToAddress2 { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string BillToCity { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string BillToState { get; set; }
        [StringLength(16)]
        [Linq.Column]
        public string BillToPostalCode { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string BillToCountry { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string BillToPhone { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string BillToFax { get; set; }
        [StringLength(64)]
        [Linq.Column]
        public string BillToEmail { get; set; }
        [StringLength(256)]
        [Linq.Column]
        public string BillToWeb { get; set; }

        /// <summary>
        /// These are virtual so that proxies can load them lazily; none of them carries a LINQ to
        /// SQL association attribute.
        /// </summary>
        public virtual ICollection<CompanyAddress> CompanyAddresses { get; set; }

        public virtual ICollection<Customer> Customers { get; set; }
        public virtual ICollection<Reseller> Resellers { get; set; }
        public virtual ICollection<Vendor> Vendors { get; set; }
    }
}
