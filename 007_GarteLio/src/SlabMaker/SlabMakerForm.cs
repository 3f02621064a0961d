using System.Windows.Forms;

namespace SlabMaker {
	/// <summary>
	/// The Slab Maker product's main form, the user interface SlabMakerCreator hands to the host:
	/// a tool strip that opens a slab picture (OpenPicture) and shows the trace palette (TraceToolsDialog).
	/// </summary>
	public partial class SlabMakerForm : UserControl {
		/// <summary>
		/// Hands the slab files made here to the host, which saves them into a layout.
		/// </summary>
		public delegate void SaveSlabsToLayout(string[] slabFiles);

		private readonly SaveSlabsToLayout saveSlabsToLayout;
		private readonly TraceToolsDialog traceTools = new TraceToolsDialog();

		public SlabMakerForm(SaveSlabsToLayout layoutSaver) {
			saveSlabsToLayout = layoutSaver;
			ToolStrip tools = new ToolStrip { Dock = DockStyle.Top };
			tools.Items.Add("Open Picture", null, (sender, e) => OpenPicture());
			tools.Items.Add("Trace Tools", null, (sender, e) => traceTools.IsVisible = !traceTools.IsVisible);
			Controls.Add(tools);
		}

		/// <summary>
		/// The source the user last chose for the slab picture.
		/// </summary>
		public OpenPicture.ButtonSelected PictureSource { get; private set; }

		private void OpenPicture() {
			using (OpenPicture dialog = new OpenPicture()) {
				dialog.ShowDialog(this);
				PictureSource = dialog.WhichButton;
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				traceTools.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
