using System;
using System.Windows.Forms;
using SlabMaker.Properties;

namespace SlabMaker {
	/// <summary>
	/// The modal trace settings dialog that the trace palette opens: the large and small brush
	/// sizes and which one the pencil and eraser use, the paint bucket's tolerance and whether it
	/// fills non-contiguous areas. OK saves them.
	/// </summary>
	public class SlabMakerWorkDialog : Form {
		private readonly RadioButton rbtnLargeBrush = new RadioButton { Text = "Large brush", AutoSize = true, Checked = Settings.Default.rbtnLargeBrushChecked };
		private readonly RadioButton rbtnSmallBrush = new RadioButton { Text = "Small brush", AutoSize = true, Checked = !Settings.Default.rbtnLargeBrushChecked };
		private readonly NumericUpDown nudBrushSize = new NumericUpDown { Minimum = 1, Maximum = 10000, Value = Settings.Default.BrushSize };
		private readonly NumericUpDown nudBrushSizeSmall = new NumericUpDown { Minimum = 1, Maximum = 10000, Value = Settings.Default.BrushSizeSmall };
		private readonly NumericUpDown nudPaintFillTolerance = new NumericUpDown { Maximum = 255, Value = Settings.Default.PaintFillTolerance };
		private readonly CheckBox chkNonContiguousFill = new CheckBox { Text = "Non-contiguous fill", AutoSize = true, Checked = Settings.Default.NonContiguousFill };

		public SlabMakerWorkDialog() {
			Text = "Trace Settings";
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			btnOK.Click += btnOK_Click;
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
			table.Controls.AddRange(new Control[] {
				rbtnLargeBrush, nudBrushSize,
				rbtnSmallBrush, nudBrushSizeSmall,
				new Label { Text = "Fill tolerance", AutoSize = true }, nudPaintFillTolerance,
				chkNonContiguousFill, new Label(),
				btnOK, btnCancel });
			Controls.Add(table);
		}

		private void btnOK_Click(object sender, EventArgs e) {
			Settings.Default.rbtnLargeBrushChecked = rbtnLargeBrush.Checked;
			Settings.Default.BrushSize = (int)nudBrushSize.Value;
			Settings.Default.BrushSizeSmall = (int)nudBrushSizeSmall.Value;
			Settings.Default.PaintFillTolerance = (int)nudPaintFillTolerance.Value;
			Settings.Default.NonContiguousFill = chkNonContiguousFill.Checked;
			Settings.Default.Save();
		}
	}
}
