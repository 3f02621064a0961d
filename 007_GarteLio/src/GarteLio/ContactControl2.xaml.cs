using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarteLio
{
	/// <summary>
	/// Interaction logic for ContactControl2.xaml
	/// </summary>
	public partial class ContactControl2 : UserControl
	{
		/// <summary>
		/// Registered defaults are false, null, null and false, but the wrappers below never read
		/// these properties, so bindings and GetValue see values that the CLR getters do not.
		/// </summary>
		public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(ContactControl2), new PropertyMetadata(false));
		public static readonly DependencyProperty ContactProperty = DependencyProperty.Register("Contact", typeof(ContactDetails), typeof(ContactControl2), new PropertyMetadata(null));
		public static readonly DependencyProperty TextBoxBackgroundProperty = DependencyProperty.Register("TextBoxBackground", typeof(SolidColorBrush), typeof(ContactControl2), new PropertyMetadata(null));
		public static readonly DependencyProperty InEditProperty = DependencyProperty.Register("InEdit", typeof(bool), typeof(ContactControl2), new PropertyMetadata(false));

		public ContactControl2()
		{
		}

		/// <summary>
		/// The getter always returns true, and a value passed to the setter is not kept.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		/// <summary>
		/// The getter always returns null, so callers of this wrapper must handle a missing
		/// contact.
		/// </summary>
		public ContactDetails Contact
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public SolidColorBrush TextBoxBackground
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
		/// The getter always reports edit mode.
		/// </summary>
		public bool InEdit
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		private void TextBoxNew_TextChanged(object sender, TextChangedEventArgs e)
		{
		}
	}
}
