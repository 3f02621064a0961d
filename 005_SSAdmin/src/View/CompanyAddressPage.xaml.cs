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

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
		}

		private void CompanyID_Click(object sender, RoutedEventArgs e)
		{
		}

		private void ApplyChanges(object sender, RoutedEventArgs e)
		{
		}

		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
		{
		}
	}
}
