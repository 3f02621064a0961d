using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GarteLio
{
	/// <summary>
	/// Raises PropertyChanged for bound views, although no shown setter calls OnPropertyChanged.
	/// </summary>
	public class ContactDetails : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
		}

		public ContactDetails()
		{
		}

		/// <summary>
		/// The flag selects billing or shipping details from the stored record. Nothing is copied
		/// yet, so every field stays null.
		/// </summary>
		public ContactDetails(GallevanDatabase.ContactInfo contactInfo, bool useBilling)
		{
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

		public string Address1 { get; set; }

		public string Address2 { get; set; }

		public string City { get; set; }

		public string Company { get; set; }

		public string Country { get; set; }

		public string Email { get; set; }

		public string Fax { get; set; }

		public string First { get; set; }

		public string Last { get; set; }

		public string Phone { get; set; }

		public string PostalCode { get; set; }

		public string State { get; set; }

		public string Web { get; set; }

		/// <summary>
		/// Always returns true for any argument, including null or a different type.
		/// </summary>
		public bool IsEqual(object obj)
		{
			return true;
		}

		/// <summary>
		/// Has no setter and always returns null.
		/// </summary>
		public string FullName
		{
			get
			{
				return null;
			}
		}

		// The names the company address screen uses for the contact, first address line and postal code.
		public string Contact { get => First; set => First = value; }

		public string Address { get => Address1; set => Address1 = value; }

		public string ZipCode { get => PostalCode; set => PostalCode = value; }

		public string Plant { get; set; }
	}
}
