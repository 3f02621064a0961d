/*
 * Lists the companies in the database and edits the selected one through two address panels,
 * ShipTo and BillTo. SetDatabase must run first: it stores the data context that RemoveCompany,
 * CreateCompany and SaveChanges use, and it loads the list. Choosing a company copies its fields
 * into the panels. From then on, any edit in a panel is copied back into the company. Inserts,
 * deletes and edits are only queued on the context until SaveChanges submits them together.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Linq;
using GarteLio.GallevanDatabase;
using GarteLio;
using System.Windows;

namespace SSAdmin.ViewModel
{
    public class CompanyAddressViewModel : BaseTabViewModel
    {
        /// <summary>
        /// Set only by SetDatabase. It stays null until then, so RemoveCompany, CreateCompany and
        /// SaveChanges need SetDatabase to have run.
        /// </summary>
        ServiceContracts.GallevanDBDataContext db;

        /// <summary>
        /// This is the main list of all of the companies in the database.
        /// </summary>
        List<CompanyAddress> _companies;
        string _companyID;
        CompanyAddress _selectedCompany;
        /// <summary>
        /// Backs both CreatingCompany and, negated, NotCreatingCompany.
        /// </summary>
        bool _createEnabled;

        public CompanyAddressViewModel() : base()
        {
        }

        /// <summary>
        /// Each call with a database replaces the list with a fresh one. A call with null keeps
        /// whatever list was loaded before.
        /// </summary>
        public void SetDatabase(ServiceContracts.GallevanDBDataContext database)
        {
            this.db = database;
            // A null database is stored but nothing is loaded.
            if (database == null)
                return;
            // The companies are read with their contact info, which holds their addresses, by a
            // join: the context may have returned rows already, and then takes no load options.
            _companies = new List<CompanyAddress>();
            // This is an inner join, so a company whose ContactInfoUID matches no ContactInfo row
            // is left out of the list.
            foreach (var row in from company in database.CompanyAddresses join contact in database.ContactInfos on company.ContactInfoUID equals contact.ContactInfoID select new { company, contact })
            {
                row.company.ContactInfo = row.contact;
                _companies.Add(row.company);
            }
            // Raised so the view rereads the property and picks up the new list.
            OnPropertyChanged("CompaniesAddresses");
        }

        public List<CompanyAddress> CompaniesAddresses
        {
            get
            {
                return _companies;
            }
        }

        public string CompanyID
        {
            get
            {
                return _companyID;
            }
            set
            {
                _companyID = value;
                OnPropertyChanged("CompanyID");
            }
        }

        public CompanyAddress SelectedCompany
        {
            get
            {
                return _selectedCompany;
            }
            set
            {
                _selectedCompany = value;
                // Runs before the notice, so the panels already hold the new company's values when
                // listeners hear of the change.
                UpdateModel();
                OnPropertyChanged("SelectedCompany");
            }
        }

        /// <summary>
        /// Copies the selected company into the panels. The handlers are detached for the duration
        /// and attached again at the end. With no company selected, the panels keep their last
        /// values.
        /// </summary>
        void UpdateModel(bool forceUpdate = false)
        {
            // Detaching first keeps the copies below from firing the handlers, which would write
            // the company's own values back into it after each single field. Removing a handler
            // that was never attached does nothing.
            ShipTo.PropertyChanged -= ShipTo_PropertyChanged;
            BillTo.PropertyChanged -= BillTo_PropertyChanged;

            if (SelectedCompany != null)
            {
                // A panel is rewritten only when at least one of its fields differs from the
                // company. forceUpdate copies the panel even when every field is equal.
                bool shipToChange = forceUpdate || ShipTo.ZipCode != SelectedCompany.ShipToZipCode || ShipTo.Contact != SelectedCompany.ShipToContact || 
                    ShipTo.Phone != SelectedCompany.ShipToPhone || ShipTo.Fax != SelectedCompany.ShipToFax || ShipTo.Email != SelectedCompany.ShipToEmail || 
                    ShipTo.Address != SelectedCompany.ShipToAddress || ShipTo.City != SelectedCompany.ShipToCity || ShipTo.Company != SelectedCompany.ShipToCompany ||
                    ShipTo.State != SelectedCompany.ShipToState || ShipTo.Plant != SelectedCompany.ShipToPlant;
                bool billToChange = forceUpdate || BillTo.ZipCode != SelectedCompany.ZipCode || BillTo.Contact != SelectedCompany.Contact || BillTo.Phone != SelectedCompany.Phone || BillTo.Fax != SelectedCompany.Fax
                    || BillTo.Email != SelectedCompany.Email || BillTo.Address != SelectedCompany.Address || BillTo.State != SelectedCompany.State || BillTo.City != SelectedCompany.City
                    || BillTo.Company != SelectedCompany.Company;

                if (shipToChange)
                {
                    ShipTo.ZipCode = SelectedCompany.ShipToZipCode;
                    ShipTo.Contact = SelectedCompany.ShipToContact;
                    ShipTo.Phone = SelectedCompany.ShipToPhone;
                    ShipTo.Fax = SelectedCompany.ShipToFax;
                    ShipTo.Email = SelectedCompany.ShipToEmail;
                    ShipTo.Address = SelectedCompany.ShipToAddress;
                    ShipTo.City = SelectedCompany.ShipToCity;
                    ShipTo.Company = SelectedCompany.ShipToCompany;
                    ShipTo.State = SelectedCompany.ShipToState;
                    ShipTo.Plant = SelectedCompany.ShipToPlant;
                }
                if (billToChange)
                {
                    BillTo.ZipCode = SelectedCompany.ZipCode;
                    BillTo.Contact = SelectedCompany.Contact;
                    BillTo.Phone = SelectedCompany.Phone;
                    BillTo.Fax = SelectedCompany.Fax;
                    BillTo.Email = SelectedCompany.Email;
                    BillTo.Address = SelectedCompany.Address;
                    BillTo.State = SelectedCompany.State;
                    BillTo.City = SelectedCompany.City;
                    BillTo.Company = SelectedCompany.Company;
                }
            }

            ShipTo.PropertyChanged += ShipTo_PropertyChanged;
            BillTo.PropertyChanged += BillTo_PropertyChanged;
        }

        /// <summary>
        /// Any change to any BillTo property writes all nine bill-to fields back into the company,
        /// not only the field that changed.
        /// </summary>
        void BillTo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (SelectedCompany != null)
            {
                SelectedCompany.Company = BillTo.Company;
                SelectedCompany.Contact = BillTo.Contact;
                SelectedCompany.Email = BillTo.Email;
                SelectedCompany.Fax = BillTo.Fax;
                SelectedCompany.Phone = BillTo.Phone;
                SelectedCompany.Address = BillTo.Address;
                SelectedCompany.City = BillTo.City;
                SelectedCompany.State = BillTo.State;
                SelectedCompany.ZipCode = BillTo.ZipCode;
            }
        }

        /// <summary>
        /// Like the bill-to handler, but it copies ten fields, including Plant.
        /// </summary>
        void ShipTo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (SelectedCompany != null)
            {
                SelectedCompany.ShipToCompany = ShipTo.Company;
                SelectedCompany.ShipToContact = ShipTo.Contact;
                SelectedCompany.ShipToEmail = ShipTo.Email;
                SelectedCompany.ShipToFax = ShipTo.Fax;
                SelectedCompany.ShipToPhone = ShipTo.Phone;
                SelectedCompany.ShipToAddress = ShipTo.Address;
                SelectedCompany.ShipToCity = ShipTo.City;
                SelectedCompany.ShipToState = ShipTo.State;
                SelectedCompany.ShipToZipCode = ShipTo.ZipCode;
                SelectedCompany.ShipToPlant = ShipTo.Plant;
            }
        }

        public ContactDetails ShipTo { get; } = new ContactDetails();

        public ContactDetails BillTo { get; } = new ContactDetails();

        public void RemoveCompany(CompanyAddress companyAddress)
        {
            // This only marks the row. It leaves the database at the next SaveChanges, while it
            // leaves the list at once.
            db.CompanyAddresses.DeleteOnSubmit(companyAddress);
            _companies.Remove(companyAddress);
        }

        /// <summary>
        /// The id argument is not used; the new row starts with its own keys and default values.
        /// </summary>
        void CreateCompanyInternal(int id)
        {
            //create default record in database
            CompanyAddress CompanyAddress = new CompanyAddress { CompanyAddressID = System.Guid.NewGuid(), ContactInfo = new ContactInfo { ContactInfoID = System.Guid.NewGuid() } };

            db.CompanyAddresses.InsertOnSubmit(CompanyAddress);

            //set as the current selected in the view
            SelectedCompany = CompanyAddress;
            _companies.Add(SelectedCompany);
        }

        /// <summary>
        /// The flag is true while the row is made and the panels are force-filled. Setting it back
        /// to false notifies the view again. A final normal UpdateModel then reattaches the
        /// handlers and copies only fields that still differ.
        /// </summary>
        public void CreateCompany()
        {
            CreatingCompany = true;
            CreateCompanyInternal(0);
            UpdateModel(true);
            CreatingCompany = false;
            UpdateModel();
        }

        public void SaveChanges()
        {
            // Sends every queued insert and delete, and every field the panel handlers wrote, in
            // one submit.
            db.SubmitChanges();
        }

        public bool CreatingCompany
        {
            get
            {
                return _createEnabled;
            }
            set
            {
                _createEnabled = value;
                // NotCreatingCompany is derived from the same field, so it is announced together
                // with CreatingCompany.
                OnPropertyChanged("NotCreatingCompany");
                OnPropertyChanged("CreatingCompany");
            }
        }

        public bool NotCreatingCompany
        {
            get
            {
                return !_createEnabled;
            }
        }

    }

}
