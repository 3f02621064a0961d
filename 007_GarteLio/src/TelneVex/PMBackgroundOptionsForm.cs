using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelneVex
{
	/// <summary>
	/// Dialog for tuning the background colour filters: lightness, saturation per light/mid/dark
	/// band, and a brightness range, each shown with its own colour palette.
	/// </summary>
	public class PMBackgroundOptionsForm : Form
	{
		/// <summary>
		/// Starts false, so the OK state begins disabled. Compare PMPrintForm, where the same flag
		/// starts true.
		/// </summary>
		private bool okButtonEnabled = false;

		/// <summary>
		/// The lightness, saturation and brightness limits below all start at 0 until the dialog
		/// assigns them.
		/// </summary>
		private int minLightness = 0;

		private int maxLightness = 0;

		/// <summary>
		/// There are three saturation ceilings, one each for light, mid and dark tones. They are
		/// held separately so each band can be tuned on its own.
		/// </summary>
		private int maxSaturationLight = 0;

		private int maxSaturationMid = 0;

		private int maxSaturationDark = 0;

		private int minBrightness = 0;

		private int maxBrightness = 0;

		/// <summary>
		/// These two limits are kept apart from minBrightness/maxBrightness and start at 0 like the
		/// rest.
		/// </summary>
		private int minDarkerBghBrightness = 0;

		private int minDarkerBghDarkness = 0;

		/// <summary>
		/// There are six filter colours, ordered from super light to darker. Each has its own field
		/// so a palette can be changed without touching the others.
		/// </summary>
		private Color backgroundFilterColorLight;

		private Color backgroundFilterColor;

		private Color backgroundFilterColorDark;

		private Color backgroundFilterColorDarker;

		private Color backgroundFilterColorSuperLight;

		private Color backgroundFilterColorLighter;

		/// <summary>
		/// Because this panel is static, one instance is shared by every PMBackgroundOptionsForm.
		/// It is created once when the type is first used, not once per dialog.
		/// </summary>
		private static Panel tmpPanel = new Panel();

		/// <summary>
		/// Holds the previous selected-button colour next to backgroundSelectedButtonColor, so a
		/// change of selection can compare the old and new values or go back to the old one.
		/// </summary>
		private Color backgroundSelectedButtonColorOld;

		/// <summary>
		/// Starts false, so until a save sets it, the dialog counts as having no saved filters.
		/// </summary>
		private bool filtersSaved = false;

		private Color backgroundSelectedButtonColor;

		private System.ComponentModel.IContainer components = null;

		private Panel splitContainer1;

		private Panel splitContainer2;

		private TableLayoutPanel tableLayoutPanel2;

		private Panel panel11;

		private TextBox textBox10;

		private TextBox textBox11;

		private TextBox textBox12;

		private GroupBox groupBox6;

		private Panel panel21;

		private GroupBox groupBox2;

		private Panel panel1;

		private Panel panel7;

		private Panel panel10;

		private Panel panel23;

		private GroupBox groupBox4;

		private Panel panel3;

		private Panel panel4;

		private Panel panel5;

		private Panel panel6;

		private Panel panel8;

		private Panel panel12;

		private Panel panel13;

		private ToolTip toolTip1;
		
		/// <summary>
		/// NoInlining stops the JIT from merging these methods into their callers, so each one
		/// keeps its own stack frame.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PMBackgroundOptionsForm()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculateBackgroundEqvColorPanels()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculatePalette1()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculatePalette2()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculatePalette3()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculatePalette4()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculatePalette5()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculatePalette6()
		{
		}
		
		/// <summary>
		/// Builds a Color from alpha plus hue (degrees), saturation and brightness (0 to 1), the
		/// inverse of Color.GetHue, GetSaturation and GetBrightness.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Color ColorFromAhsb(int a, float h, float s, float b)
		{
			if (s == 0)
			{
				int grey = (int)Math.Round(b * 255);
				return Color.FromArgb(a, grey, grey, grey);
			}
			float max = b < 0.5f ? b * (1 + s) : b + s - b * s;
			float min = 2 * b - max;
			float hue = h / 360f;
			Func<float, int> channel = t =>
			{
				t = t < 0 ? t + 1 : t > 1 ? t - 1 : t;
				float value = t < 1 / 6f ? min + (max - min) * 6 * t : t < 0.5f ? max : t < 2 / 3f ? min + (max - min) * (2 / 3f - t) * 6 : min;
				return (int)Math.Round(value * 255);
			};
			return Color.FromArgb(a, channel(hue + 1 / 3f), channel(hue), channel(hue - 1 / 3f));
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CalculateNthBrightness()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CalculateBrightnessRange()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChanged(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChange2d(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChangeSaturLight(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChangeSaturMid(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChangeSaturDark(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChangeMinBrightness(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculateBrightnessLimits()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChangeMaxBrightness(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private float setBackgroundUniformity()
		{
			return 0;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private float setBackgroundBrightness()
		{
			return 0;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private float setBackgroundSaturation()
		{
			return 0;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void panel_Paint(object sender, PaintEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void panel_tone_Paint(object sender, PaintEventArgs e)
		{
		}
		
		/// <summary>
		/// Static and takes the panel as a parameter, so it uses no instance state and works on any
		/// panel passed in.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void panel_FrameDraw(PaintEventArgs e, Panel p, double borderWidth)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void panel_FrameDS(PaintEventArgs e, Panel p, string str)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void panel_Paint_DS(object sender, PaintEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void panel_Paint_DSBrightness(object sender, PaintEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PMBackgroundOptionsForm_KeyDown(object sender, KeyEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogFormTextBox_KeyDown(object sender, KeyEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogFormTextBoxNthBrightness_KeyDown(object sender, KeyEventArgs e)
		{
		}
		
		/// <summary>
		/// Static, so it can style any panel without touching dialog state.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void PanelOutlook(Panel panel)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void button_Reset(object sender)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void groupBoxFilters_MouseLeave(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ResetFilters()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void BackgroundOptionsPanel_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateSelectedButton()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UnselectButton(Panel panel)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void buttonAssignDefault_Click()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnOK_Click(object sender)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Filters_Save(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Field_LostFocus(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void eqvColorContainer_Paint(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Field_Enter(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Field_TextChanged(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnCancel_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnApply_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnDefault_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnUndo_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PMBackgroundOptionsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void backgroundFilterColorContainerSelect_MouseDown(object sender, MouseEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void backgroundFilterColorContainerLight_MouseDown(object sender, MouseEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void backgroundFilterColorContainer_MouseDown(object sender, MouseEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void backgroundFilterColorContainerDark_MouseDown(object sender, MouseEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void backgroundFilterColorContainerDeep_MouseDown(object sender, MouseEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void backgroundFilterColorContainerDarker_MouseDown(object sender, MouseEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnRandomize_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
		}
	}
}
