using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelneVex
{
	/// <summary>
	/// Dialog for printing reports or exporting slab inventory as JPG images, with crop margin and
	/// stone quantity sliders and progress shown while running.
	/// </summary>
	public class PMPrintForm : Form
	{
		/// <summary>
		/// Both is the first member and so has value 0. It is what an unassigned ExportMode field
		/// holds.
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

		/// <summary>
		/// Starts false, so no progress release is flagged until one is set.
		/// </summary>
		private bool progressRelease = false;

		/// <summary>
		/// Starts true here, unlike the background dialog's flag of the same name.
		/// </summary>
		private bool okButtonEnabled = true;

		/// <summary>
		/// The crop margin and start quantity are plain ints that default to 0 until the sliders or
		/// the constructor assign them.
		/// </summary>
		private int outCropMarginValue;

		private int outQuantityStart;

		/// <summary>
		/// These two maximums are supplied through the constructor's maxPreview and maxLayout.
		/// </summary>
		private int previewPaperSizeMax;

		private int layoutPaperSizeMax;

		/// <summary>
		/// The list passed in as inventoryIDs may be kept here by reference, so changes the caller
		/// makes afterwards may show through.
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
		/// eMode chooses between printing, JPG export, or both. maxPreview and maxLayout cap the
		/// paper sizes, and inventoryIDs names the slabs to output.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PMPrintForm(HardCopyManager manager, PMPrintForm.ExportMode eMode, int maxPreview, int maxLayout, List<string> inventoryIDs)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CheckSavePaths()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetDefaultSavePath()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateOkButton()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnOk_EnabledChanged(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void label_saveLabel_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void label_jpgPathLabel_Click(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Being uint, percent can never be negative. Values above 100 are not excluded by the
		/// type, though.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetProgress(uint percent)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ExportModeRadioButton_Checked()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PMPrintForm_Load()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CancelButton_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OKButton_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void pickHandlerStart_TextChanged(string at, string to)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void getSavePathButton_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void getJpgPathButton_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnSaveJPG_CheckedChanged(object sender, int value)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RepaintCropMargin()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void sliderCropMargin_ValueChanged(object sender, int value)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void checkBoxSelected_CheckedChanged(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CropMarginField_ValueChanged(int value)
		{
		}
		
		/// <summary>
		/// Unlike the crop-margin handler, this one also receives "at" besides the new value.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void sliderStoneQuantity_ValueChanged(object sender, int value, int at)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
		}
	}
}
