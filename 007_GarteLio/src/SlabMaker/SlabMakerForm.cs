using System.Windows.Forms;

namespace SlabMaker {
	/// <summary>
	/// The Slab Maker product's main form, the user interface SlabMakerCreator hands to the host.
	/// </summary>
	public partial class SlabMakerForm : UserControl {
		/// <summary>
		/// Hands the slab files made here to the host, which saves them into a layout.
		/// </summary>
		public delegate void SaveSlabsToLayout(string[] slabFiles);
	}
}
