using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GarteLio
{
	/// <summary>
	/// Raises PropertyChanged for bound views from every setter.
	/// </summary>
	public class ContactDetails : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// The details by property name.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<string, string> values = new System.Collections.Generic.Dictionary<string, string>();

		private string Get([CallerMemberName] string propertyName = "") => values.TryGetValue(propertyName, out string value) ? value : null;

		private void Set(string value, [CallerMemberName] string propertyName = "")
		{
			values[propertyName] = value;
			OnPropertyChanged(propertyName);
		}

		public ContactDetails()
		{
		}

		/// <summary>
		/// The flag selects billing or shipping details from the stored record.
		/// </summary>
		public ContactDetails(GallevanDatabase.ContactInfo contactInfo, bool useBilling)
		{
			Address1 = useBilling ? contactInfo.BillToAddress1 : contactInfo.ShipToAddress1;
			Address2 = useBilling ? contactInfo.BillToAddress2 : contactInfo.ShipToAddress2;
			City = useBilling ? contactInfo.BillToCity : contactInfo.ShipToCity;
			Company = useBilling ? contactInfo.BillToCompany : contactInfo.ShipToCompany;
			Country = useBilling ? contactInfo.BillToCountry : contactInfo.ShipToCountry;
			Email = useBilling ? contactInfo.BillToEmail : contactInfo.ShipToEmail;
			Fax = useBilling ? contactInfo.BillToFax : contactInfo.ShipToFax;
			First = useBilling ? contactInfo.BillToFirst : contactInfo.ShipToFirst;
			Last = useBilling ? contactInfo.BillToLast : contactInfo.ShipToLast;
			Phone = useBilling ? contactInfo.BillToPhone : contactInfo.ShipToPhone;
			PostalCode = useBilling ? contactInfo.BillToPostalCode : contactInfo.ShipToPostalCode;
			State = useBilling ? contactInfo.BillToState : contactInfo.ShipToState;
			Web = useBilling ? contactInfo.BillToWeb : contactInfo.ShipToWeb;
		}

		/// <summary>
		/// A copy of the given address details under the given contact name and e-mail.
		/// </summary>
		public ContactDetails(ContactDetails details, string first, string last, string email)
		{
			Address1 = details.Address1;
			Address2 = details.Address2;
			City = details.City;
			Company = details.Company;
			Country = details.Country;
			Fax = details.Fax;
			Phone = details.Phone;
			PostalCode = details.PostalCode;
			State = details.State;
			Web = details.Web;
			First = first;
			Last = last;
			Email = email;
		}

		public string Address1 { get => Get(); set => Set(value); }

		public string Address2 { get => Get(); set => Set(value); }

		public string City { get => Get(); set => Set(value); }

		public string Company { get => Get(); set => Set(value); }

		public string Country { get => Get(); set => Set(value); }

		public string Email { get => Get(); set => Set(value); }

		public string Fax { get => Get(); set => Set(value); }

		public string First { get => Get(); set => Set(value); }

		public string Last { get => Get(); set => Set(value); }

		public string Phone { get => Get(); set => Set(value); }

		public string PostalCode { get => Get(); set => Set(value); }

		public string State { get => Get(); set => Set(value); }

		public string Web { get => Get(); set => Set(value); }

		/// <summary>
		/// The same details, field by field.
		/// </summary>
		public bool IsEqual(object obj)
		{
			return obj is ContactDetails other && System.Linq.Enumerable.All(System.Linq.Enumerable.Union(values.Keys, other.values.Keys), name => Get(name) == other.Get(name));
		}

		/// <summary>
		/// First and last name, e.g. "Ann Smith".
		/// </summary>
		public string FullName
		{
			get
			{
				return (First + " " + Last).Trim();
			}
		}

		// The names the company address screen uses for the contact, first address line and postal code.
		public string Contact { get => First; set => First = value; }

		public string Address { get => Address1; set => Address1 = value; }

		public string ZipCode { get => PostalCode; set => PostalCode = value; }

		public string Plant { get => Get(); set => Set(value); }
	}
}
