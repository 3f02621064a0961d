/*
 * Dialog for printing the current view, saving it as a JPG, or both. ExportModeRadioButton_Checked
 * turns the two radio buttons and the "Also save JPG" box into exportMode. Through UpdateOkButton
 * it also decides whether OK may be pressed: printing alone is always allowed, and any JPG output
 * only into an existing folder. On OK the HardCopyManager prints and/or supplies a screen capture,
 * which is cropped by the margin slider and written to the chosen folder while the progress bar
 * shows 50 and then 100. The stone-quantity slider and the selection box update the from–to label
 * and enable or disable the quantity group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelneVex
{
	public class PMPrintForm : Form
	{
		/// <summary>
		/// Both prints and saves a JPG; Print only prints; JPG only saves.
		/// </summary>
		public enum ExportMode
		{
			Both,
			Print,
			JPG
		}

		private Color dialogTextBoxColor;

		private Color panelColor;

		private Color panelGradientColorLeft;

		private Color panelGradientColorRight;

		private bool progressRelease = false;

		/// <summary>
		/// The enabled state that btnOk is held to; btnOk_EnabledChanged restores it whenever
		/// Enabled is set to anything else.
		/// </summary>
		private bool okButtonEnabled = true;

		/// <summary>
		/// Pixels cut from each side of the capture before saving; set from sliderCropMargin.
		/// </summary>
		private int outCropMarginValue;

		/// <summary>
		/// Last stone-quantity slider value, restored to the slider on Load.
		/// </summary>
		private int outQuantityStart;

		private int previewPaperSizeMax;

		private int layoutPaperSizeMax;

		/// <summary>
		/// The inventory IDs passed in. Its count is the top of the quantity range and caps the end
		/// of the from–to label, and an empty list disables "Only the selected stones".
		/// </summary>
		private List<string> reportData;

		private System.ComponentModel.IContainer components = null;

		private Button closeButton;

		private Button btnOk;

		private CheckBox btnSaveJPG;

		private RadioButton btnReports;

		private RadioButton btnJPG;

		private CheckBox onlySelectedCheckBox;

		private CheckBox selectedOnlyCheckBox;

		private Label labelFromTo;

		private ProgressBar progressBar;

		private Panel splitContainer1;

		private Button clearLocationsButton;

		private TableLayoutPanel tableLayoutPanel1;

		private Panel panel2;

		private Label saveLabel;

		private Panel panel5;

		private Label savePathLabel;

		private Panel panel7;

		private GroupBox qtyGroupBox;

		private Label minLabel;

		private Label maxLabel;

		private RenveNex.Slider sliderCropMargin;

		private Label labelProgressPercent;

		private TableLayoutPanel minMaxTableLayoutPanel;

		private Label label10800;

		private Label label9700;

		private Label label2;

		private TableLayoutPanel tableLayoutPanel2;

		private Label label3;

		private Label label4;

		private Label label5;

		private Panel panel3;

		private Panel panel8;

		private Panel panel9;

		private TableLayoutPanel tableLayoutPanel5;

		private RenveNex.Slider sliderStoneQuantity;

		private Label label6;

		private TableLayoutPanel tableLayoutPanel3;

		private CheckBox checkBoxSelected;

		private TextBox jpgPathTextBox;

		private Label label1;

		private Panel panel1;

		private Label label7;

		/// <summary>
		/// Prints and supplies the screen capture for the JPG.
		/// </summary>
		private readonly HardCopyManager manager;

		/// <summary>
		/// Rebuilt from the controls whenever a mode control changes.
		/// </summary>
		private ExportMode exportMode;

		/// <summary>
		/// The fields are stored before InitializeComponent. The Checked assignments after it raise
		/// CheckedChanged, so exportMode is rebuilt from the controls: e.g. Both first checks
		/// Print, giving mode Print, then "Also save JPG", giving Both. Load is hooked last and
		/// finishes the setup.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PMPrintForm(HardCopyManager manager, PMPrintForm.ExportMode eMode, int maxPreview, int maxLayout, List<string> inventoryIDs)
		{
			this.manager = manager;
			exportMode = eMode;
			previewPaperSizeMax = maxPreview;
			layoutPaperSizeMax = maxLayout;
			reportData = inventoryIDs;
			InitializeComponent();
			btnReports.Checked = eMode != ExportMode.JPG;
			btnJPG.Checked = eMode == ExportMode.JPG;
			btnSaveJPG.Checked = eMode == ExportMode.Both;
			Load += (sender, e) => PMPrintForm_Load();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckSavePaths()
		{
			// A JPG goes to an existing folder; any other path falls back to the pictures folder.
			if (!System.IO.Directory.Exists(jpgPathTextBox.Text))
				SetDefaultSavePath();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetDefaultSavePath()
		{
			jpgPathTextBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateOkButton()
		{
			// Printing alone needs no folder, but any JPG output needs jpgPathTextBox to name an
			// existing directory; e.g. mode Both with a folder that no longer exists keeps OK
			// disabled.
			okButtonEnabled = exportMode == ExportMode.Print || System.IO.Directory.Exists(jpgPathTextBox.Text);
			btnOk.Enabled = okButtonEnabled;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnOk_EnabledChanged(object sender, EventArgs e)
		{
			// OK follows UpdateOkButton's rule only: an enable from elsewhere is taken back.
			if (btnOk.Enabled != okButtonEnabled)
				btnOk.Enabled = okButtonEnabled;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void label_saveLabel_Click(object sender, EventArgs e)
		{
			// Both labels open the same folder picker.
			getSavePathButton_Click(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void label_jpgPathLabel_Click(object sender, EventArgs e)
		{
			getJpgPathButton_Click(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetProgress(uint percent)
		{
			// The uint input is clamped to 100, so 150 shows 100%.
			progressBar.Value = (int)Math.Min(percent, 100u);
			labelProgressPercent.Text = progressBar.Value + "%";
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ExportModeRadioButton_Checked()
		{
			// Reports print; the JPG choice saves pictures; a report with "save JPG" does both.
			exportMode = btnJPG.Checked ? ExportMode.JPG : btnSaveJPG.Checked ? ExportMode.Both : ExportMode.Print;
			// "Also save JPG" only applies alongside printing, so it is enabled only while Print
			// is checked; the path box is enabled whenever a JPG will be written.
			btnSaveJPG.Enabled = btnReports.Checked;
			jpgPathTextBox.Enabled = exportMode != ExportMode.Print;
			UpdateOkButton();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PMPrintForm_Load()
		{
			// The path is checked first so that the mode update at the end judges OK against a
			// real folder.
			CheckSavePaths();
			sliderCropMargin.Value = outCropMarginValue;
			sliderStoneQuantity.Value = outQuantityStart;
			minLabel.Text = "1";
			// The maximum label reads the inventory count.
			maxLabel.Text = reportData.Count.ToString();
			checkBoxSelected.Enabled = reportData.Count > 0;
			ExportModeRadioButton_Checked();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OKButton_Click(object sender, EventArgs e)
		{
			// The view is printed and/or its capture, less the crop margin on each side, saved as a
			// JPG in the chosen folder.
			progressRelease = false;
			btnOk.Enabled = false;
			// Printing runs unless only a JPG is wanted.
			if (exportMode != ExportMode.JPG)
				manager.Print(HardCopyManager.PrintAreaTypes.Both, manager.Quality);
			SetProgress(50);
			if (exportMode != ExportMode.Print)
			{
				Bitmap capture = manager.GetScreenCapture();
				// Without a capture nothing is saved, but the dialog still closes with OK.
				if (capture != null)
				{
					// E.g. an 800 × 600 capture with margin 20 keeps (20, 20, 760, 560).
					// Intersecting with the capture's bounds keeps the area inside it, and an
					// empty result falls back to the whole capture.
					Rectangle area = Rectangle.Intersect(new Rectangle(outCropMarginValue, outCropMarginValue, capture.Width - 2 * outCropMarginValue, capture.Height - 2 * outCropMarginValue), new Rectangle(Point.Empty, capture.Size));
					using (Bitmap cropped = capture.Clone(area.IsEmpty ? new Rectangle(Point.Empty, capture.Size) : area, capture.PixelFormat))
						cropped.Save(System.IO.Path.Combine(jpgPathTextBox.Text, "Layout " + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
				}
			}
			SetProgress(100);
			progressRelease = true;
			DialogResult = DialogResult.OK;
			Close();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void pickHandlerStart_TextChanged(string at, string to)
		{
			// Shows the range as "from - to".
			labelFromTo.Text = at + " - " + to;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void getSavePathButton_Click(object sender, EventArgs e)
		{
			// Both path labels lead to the same folder picker.
			getJpgPathButton_Click(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void getJpgPathButton_Click(object sender, EventArgs e)
		{
			// The picker opens at the current path, and a cancelled dialog leaves the path as it
			// was. A new path raises TextChanged, which re-runs UpdateOkButton.
			using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = jpgPathTextBox.Text })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
					jpgPathTextBox.Text = dialog.SelectedPath;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnSaveJPG_CheckedChanged(object sender, int value)
		{
			// Re-derives the mode from the controls.
			ExportModeRadioButton_Checked();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RepaintCropMargin()
		{
			// Shows the margin, e.g. "20 px".
			label2.Text = outCropMarginValue + " px";
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void sliderCropMargin_ValueChanged(object sender, int value)
		{
			CropMarginField_ValueChanged(value);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void checkBoxSelected_CheckedChanged(object sender, EventArgs e)
		{
			// Only the selected stones: the quantity runs over the given inventory list alone.
			qtyGroupBox.Enabled = !checkBoxSelected.Checked;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CropMarginField_ValueChanged(int value)
		{
			// Keeps the margin that OK uses and refreshes its label.
			outCropMarginValue = value;
			RepaintCropMargin();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void sliderStoneQuantity_ValueChanged(object sender, int value, int at)
		{
			outQuantityStart = value;
			// The wiring passes at = 1, so value 5 with ten IDs shows "1 - 6", while with three
			// IDs the end is held to 3.
			pickHandlerStart_TextChanged(at.ToString(), Math.Min(at + value, reportData.Count).ToString());
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Enter presses OK through AcceptButton. Escape presses closeButton through CancelButton,
		/// and its DialogResult of Cancel also closes the form. The Slider's ValueChanged passes
		/// the new value as an int.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			components = new Container();
			btnReports = new RadioButton { Text = "Print", AutoSize = true };
			btnJPG = new RadioButton { Text = "Save JPG", AutoSize = true };
			btnSaveJPG = new CheckBox { Text = "Also save JPG", AutoSize = true };
			jpgPathTextBox = new TextBox { Width = 260 };
			savePathLabel = new Label { Text = "...", AutoSize = true, Cursor = Cursors.Hand };
			label2 = new Label { AutoSize = true };
			sliderCropMargin = new RenveNex.Slider { Width = 200 };
			qtyGroupBox = new GroupBox { Text = "Stones", Height = 90, Width = 300 };
			minLabel = new Label { AutoSize = true, Dock = DockStyle.Left };
			maxLabel = new Label { AutoSize = true, Dock = DockStyle.Right };
			sliderStoneQuantity = new RenveNex.Slider { Dock = DockStyle.Top };
			labelFromTo = new Label { AutoSize = true, Dock = DockStyle.Bottom };
			checkBoxSelected = new CheckBox { Text = "Only the selected stones", AutoSize = true };
			progressBar = new ProgressBar { Width = 260 };
			labelProgressPercent = new Label { AutoSize = true };
			btnOk = new Button { Text = "OK" };
			closeButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			FlowLayoutPanel layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

			btnReports.CheckedChanged += (sender, e) => ExportModeRadioButton_Checked();
			btnJPG.CheckedChanged += (sender, e) => ExportModeRadioButton_Checked();
			btnSaveJPG.CheckedChanged += (sender, e) => btnSaveJPG_CheckedChanged(sender, btnSaveJPG.Checked ? 1 : 0);
			jpgPathTextBox.TextChanged += (sender, e) => UpdateOkButton();
			savePathLabel.Click += label_jpgPathLabel_Click;
			sliderCropMargin.ValueChanged += sliderCropMargin_ValueChanged;
			sliderStoneQuantity.ValueChanged += (sender, value) => sliderStoneQuantity_ValueChanged(sender, value, 1);
			checkBoxSelected.CheckedChanged += checkBoxSelected_CheckedChanged;
			btnOk.Click += OKButton_Click;
			btnOk.EnabledChanged += btnOk_EnabledChanged;
			closeButton.Click += CancelButton_Click;

			qtyGroupBox.Controls.Add(labelFromTo);
			qtyGroupBox.Controls.Add(sliderStoneQuantity);
			qtyGroupBox.Controls.Add(minLabel);
			qtyGroupBox.Controls.Add(maxLabel);
			layout.Controls.AddRange(new Control[] { btnReports, btnSaveJPG, btnJPG, jpgPathTextBox, savePathLabel, new Label { Text = "Crop margin", AutoSize = true }, sliderCropMargin, label2, qtyGroupBox, checkBoxSelected, progressBar, labelProgressPercent, btnOk, closeButton });
			Controls.Add(layout);
			AcceptButton = btnOk;
			CancelButton = closeButton;
			ClientSize = new Size(340, 520);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Print / Save JPG";
		}
	}
}
