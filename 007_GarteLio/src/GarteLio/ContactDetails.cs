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

		public string Address1
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string Address2
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string City
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string Company
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string Country
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string Email
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string Fax
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string First
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string Last
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string Phone
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string PostalCode
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string State
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string Web
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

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
