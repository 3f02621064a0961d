/*
 * A WPF user control for one ContactDetails record, with dependency properties a host can bind for
 * read-only state, the contact, the text box background and an edit flag. The wrappers only call
 * GetValue and SetValue, so bindings and code share one stored value. Typing fires the TextChanged
 * handler, which raises the edit flag; nothing here resets it.
 */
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
		/// Registered defaults are false, null, null and false; the wrappers below read and write
		/// these properties.
		/// </summary>
		public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(ContactControl2), new PropertyMetadata(false));
		public static readonly DependencyProperty ContactProperty = DependencyProperty.Register("Contact", typeof(ContactDetails), typeof(ContactControl2), new PropertyMetadata(null));
		public static readonly DependencyProperty TextBoxBackgroundProperty = DependencyProperty.Register("TextBoxBackground", typeof(SolidColorBrush), typeof(ContactControl2), new PropertyMetadata(null));
		public static readonly DependencyProperty InEditProperty = DependencyProperty.Register("InEdit", typeof(bool), typeof(ContactControl2), new PropertyMetadata(false));

		public ContactControl2()
		{
			// Loads the XAML layout that this class's event handler belongs to.
			InitializeComponent();
		}

		public bool IsReadOnly
		{
			get
			{
			    // The cast matches the registered type, so the unboxing to bool holds.
			    return (bool)GetValue(IsReadOnlyProperty);
			}
			set
			{
			    SetValue(IsReadOnlyProperty, value);
			}
		}

		public ContactDetails Contact
		{
			get
			{
			    return (ContactDetails)GetValue(ContactProperty);
			}
			set
			{
			    SetValue(ContactProperty, value);
			}
		}

		public SolidColorBrush TextBoxBackground
		{
			get
			{
			    return (SolidColorBrush)GetValue(TextBoxBackgroundProperty);
			}
			set
			{
			    SetValue(TextBoxBackgroundProperty, value);
			}
		}

		/// <summary>
		/// Set once the user types into a field of the contact.
		/// </summary>
		public bool InEdit
		{
			get
			{
			    return (bool)GetValue(InEditProperty);
			}
			set
			{
			    SetValue(InEditProperty, value);
			}
		}

		private void TextBoxNew_TextChanged(object sender, TextChangedEventArgs e)
		{
			// TextChanged also fires when a binding fills the box from Contact, so loading a
			// contact can set InEdit too.
			InEdit = true;
		}
	}
}
