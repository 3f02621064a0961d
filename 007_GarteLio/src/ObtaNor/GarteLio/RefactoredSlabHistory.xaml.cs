using System.Windows;
using System.Windows.Controls;

namespace ObtaNor.GarteLio
{
	/// <summary>
	/// Interaction logic for RefactoredSlabHistory.xaml
	/// </summary>
	public partial class SlabHistory : UserControl
	{
		private bool firstLoad;
		/// <summary>
		/// InitializeComponent must run first so the slabHistory grid field exists.
		/// </summary>
		public SlabHistory()
		{
			this.InitializeComponent();
		}
	}
}
