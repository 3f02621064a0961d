using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace GarteLio
{
    /// <summary>
    /// Contact built from a vendor or company address, with billing and shipping details looked up
    /// in contactEntries by ContactInfoID.
    /// </summary>
    public class Contact : INotifyPropertyChanged
    {
        private PropertyChangedEventHandler propertyChanged; //< From INotifyPropertyChanged so we can bind to the contact as needed

        /// <summary>
        /// This stays Guid.Empty for the parameterless and archived constructors, which never do
        /// the lookup.
        /// </summary>
        public Guid                         ContactInfoID { get; private set; } = Guid.Empty;
        public  string                      ID { get; private set; }

        public  ContactDetails              TrueBilling { get; }
        public  ContactDetails              Billing
        {
            get
            {
                // Billing falls back to Shipping when no separate billing exists, and it is null
                // only when neither is set.
                if (TrueBilling != null)
                    return this.TrueBilling;
                else if (Shipping != null)
                    return this.Shipping;

                return null;
            }
        }
        public  ContactDetails              Shipping { get; }

        #region INotifyPropertyChanged

        // Source: https://learn.microsoft.com/en-us/dotnet/desktop/wpf/data/how-to-implement-property-change-notification?view=netdesktop-9.0
        // Without this process, if user allows for any changes to be recorded into the Contact object, the data binding process will not be performed on the UI.  This is because
        // the binding is set at the creation of the object, and not after the process has completed entirely.  Implementing INotifyPropertyChanged allows us to specify
        // what properties of the Vendor or CompanyAddress should be watched for changes. When changes occur, then the Contact gets rebound and the new data is displayed
        private bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            // An unchanged value raises no PropertyChanged event, so bound views do not refresh
            // for nothing.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add     => this.propertyChanged += value;
            remove  => this.propertyChanged -= value;
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Properties
        //
        // Properties
        //
        private bool        _BillingAddressMatches = true;

        private GallevanDatabase.ContactInfo contactInfo;

        #endregion

        #region Constructors

        /// <summary>
        /// Standard constructor serves only to create an empty contact
        /// </summary>
        public Contact()
        {
        }

        /// <summary>
        /// Construct a contact from the master vendor database with the provided information
        /// </summary>
        /// <param name="vendor">The vendor object from the master database</param>
        public Contact(GallevanDatabase.Vendor vendor)
        {
            this.ID                     = vendor.ID;
            this.ContactInfoID          = vendor.ContactID;

            // An unknown ContactInfoID leaves both TrueBilling and Shipping null, which makes
            // Billing null as well.
            if (AppConstants.contactEntries.TryGetValue(this.ContactInfoID, out GallevanDatabase.ContactInfo contactInfo))
            {
                if (contactInfo.Billing != null)
                    this.TrueBilling    = new ContactDetails(contactInfo.Billing, contactInfo.ShipToFirst, contactInfo.ShipToLast, contactInfo.ShipToEmail);

                if (contactInfo.Shipping != null)
                    this.Shipping       = new ContactDetails(contactInfo.Shipping, contactInfo.ShipToFirst, contactInfo.ShipToLast, contactInfo.ShipToEmail);
            }
        }

        /// <summary>
        /// Construct a contact from the master company address database with the provided information
        /// </summary>
        /// <param name="companyAddress">The company address object from the master database</param>
        public Contact(GallevanDatabase.CompanyAddress companyAddress)
        {
            this.ID                     = companyAddress.ID;
            this.ContactInfoID          = companyAddress.ContactInfoUID;

            if (AppConstants.contactEntries.TryGetValue(this.ContactInfoID, out GallevanDatabase.ContactInfo contactInfo))
            {
                if (contactInfo.Billing != null)
                    this.TrueBilling    = new ContactDetails(contactInfo.Billing, contactInfo.ShipToFirst, contactInfo.ShipToLast, contactInfo.ShipToEmail);

                if (contactInfo.Shipping != null)
                    this.Shipping       = new ContactDetails(contactInfo.Shipping, contactInfo.ShipToFirst, contactInfo.ShipToLast, contactInfo.ShipToEmail);
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// This property extremely useful for XML responses as it will not display the actual BillingContact.  If you wish to see the BillingContact then you must set
        /// the BillingAddressMatches property to false.  Setting this to true does not clear the BillingContact's data, it merely states that they are the same.  This helps in serialization process and also allows freedom for the developer
        /// to not worry about the potential of having to reinitialize the BillingContact
        /// </summary>
        public bool BillingAddressMatches
        {
            get                           { return _BillingAddressMatches; }
            set { SetField(ref _BillingAddressMatches, value); }
        }

        public bool BillToIsUnique
        {
            get
            {
                // Despite the name, this is true whenever billing is absent or marked as matching;
                // it is false only when a separate TrueBilling exists and the flag is false.
                if (TrueBilling == null || BillingAddressMatches)
                    return true;
                else
                    return false;
            }
        }

        #endregion

        /// <summary>
        /// Archived contacts use a fixed ID and take the billing match flag from the record; the
        /// details properties stay null.
        /// </summary>
        private Contact(GallevanDatabase.ContactInfo contactInfo)
        {
            this.contactInfo     = contactInfo;
            this.ID              = "Archived ID";            
            _BillingAddressMatches = contactInfo.BillingAddressMatches;
        }
    }
}
