using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace SSAdmin
{
	/// <summary>
	/// Puts the WPF screens into their tabs of the main form. Kept apart from the main form so that
	/// the WPF assemblies are only loaded when one of these tabs is opened.
	/// </summary>
	internal static partial class WpfTabHost
	{
		public static void ShowCompanyAddresses(TabPage page)
		{
			page.Controls.Add(new ElementHost() { Dock = DockStyle.Fill, Child = new View.CompanyAddressPage() });
		}

		public static void ShowVendors(TabPage page)
		{
			page.Controls.Add(new ElementHost() { Dock = DockStyle.Fill, Child = new View.VendorPage() });
		}
	}
}
