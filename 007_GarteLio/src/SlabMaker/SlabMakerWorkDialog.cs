using System.Windows.Forms;

namespace SlabMaker {
	/// <summary>
	/// The modal trace settings dialog that the trace palette opens.
	/// </summary>
	public class SlabMakerWorkDialog : Form {
		public SlabMakerWorkDialog() {
			Text = "Trace Settings";
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
