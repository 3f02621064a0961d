using Telerik.Windows.Controls;

namespace ObtaNor.SlabManager
{
	/// <summary>
	/// Interaction logic for RadWindow1.xaml
	/// </summary>
	public partial class RadWindow1 : RadWindow
	{
		public RadWindow1()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Wired to the window's Closed event in the XAML; removing it breaks markup compilation.
		/// </summary>
		private void RadWindow1_Closed(object sender, WindowClosedEventArgs e)
		{
		}
	}
}
