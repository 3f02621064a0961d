using System.Windows;
using System.Windows.Controls;

namespace SSAdmin.View
{
	/// <summary>
	/// Interaction logic for CompanyAddressPage.xaml
	/// </summary>
	public partial class CompanyAddressPage : UserControl
	{
		public CompanyAddressPage()
		{
			InitializeComponent();
			// The company selector is disabled from construction, so the user cannot change the
			// company from this page.
			cmboxCompanyID.IsEnabled = false;
		}

		private ViewModel.CompanyAddressViewModel model;

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// The companies of the main form's database, picked in the company selector.
			model = new ViewModel.CompanyAddressViewModel();
			model.SetDatabase(NWDatabase.Database);
			DataContext = model;
			cmboxCompanyID.DisplayMemberPath = "ID";
			cmboxCompanyID.ItemsSource = model.CompaniesAddresses;
			cmboxCompanyID.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, "SelectedCompany");
		}

		private void CompanyID_Click(object sender, RoutedEventArgs e)
		{
			// Unlocks the company selector so another company can be picked.
			cmboxCompanyID.IsEnabled = true;
		}

		private void ApplyChanges(object sender, RoutedEventArgs e)
		{
			model.SaveChanges();
		}

		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
		{
			// Unsaved edits stay in the model; the selector is locked again.
			cmboxCompanyID.IsEnabled = false;
		}
	}
}
