using System.Windows;
using System.Windows.Controls;

namespace SSAdmin.View
{
	/// <summary>
	/// Interaction logic for VendorPage.xaml
	/// </summary>
	public partial class VendorPage : UserControl
	{
		public VendorPage()
		{
			InitializeComponent();
			// The company selector is locked here as on the address page.
			cmboxCompanyID.IsEnabled = false;
		}

		/// <summary>
		/// Wired through AddressIDButtonStyle's EventSetter rather than a Click attribute on the
		/// button.
		/// </summary>
		private void AddressID_Click(object sender, RoutedEventArgs e)
		{
			// Unlocks the company selector with the companies of the main form's database.
			cmboxCompanyID.DisplayMemberPath = "ID";
			cmboxCompanyID.ItemsSource = System.Linq.Enumerable.ToList(NWDatabase.Database.CompanyAddresses);
			cmboxCompanyID.IsEnabled = true;
		}
	}
}
