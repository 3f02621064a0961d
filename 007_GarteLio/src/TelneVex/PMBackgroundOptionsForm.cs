/*
 * Lets the user tune the colour filters for a background with percent track bars: a lightness
 * range, three saturation ceilings and a brightness range. A typed brightness for a darker
 * background completes the set, and the change handlers of the bars and boxes copy every value
 * into int fields. Every change ends in RecalculateBackgroundEqvColorPanels, which rebuilds six
 * palette swatches and several sample panels from the hue of the selected colour, so clicking any
 * swatch re-bases all palettes on its hue. Apply and OK snapshot the filters into savedFilters,
 * and Undo, or closing without any save, restores that snapshot. OK is enabled by any change and
 * disabled again at construction, after a save and after an undo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelneVex
{
	/// <summary>
	/// A dialog whose outcome callers read from DialogResult: btnOK_Click sets OK and
	/// btnCancel_Click sets Cancel.
	/// </summary>
	public class PMBackgroundOptionsForm : Form
	{
		/// <summary>
		/// Mirrors btnOK.Enabled; the form's Enter key only confirms while this is true.
		/// </summary>
		private bool okButtonEnabled = false;

		/// <summary>
		/// Lightness range in percent, 0 to 100 like the track bars; the two lightness handlers
		/// keep min no greater than max by pushing the other bar.
		/// </summary>
		private int minLightness = 0;

		private int maxLightness = 0;

		/// <summary>
		/// Saturation ceilings in percent for the light, mid and dark palette bands:
		/// RecalculatePalette1 and 2 use the light one, 3 and 4 the mid one, and 5, 6 and the
		/// darker samples the dark one.
		/// </summary>
		private int maxSaturationLight = 0;

		private int maxSaturationMid = 0;

		private int maxSaturationDark = 0;

		/// <summary>
		/// Brightness range in percent; BrightnessStep interpolates inside it, and the darker
		/// background's brightness is clamped into it.
		/// </summary>
		private int minBrightness = 0;

		private int maxBrightness = 0;

		/// <summary>
		/// Brightness of the darker background as typed in textBox10, clamped by
		/// CalculateNthBrightness into minBrightness to maxBrightness.
		/// </summary>
		private int minDarkerBghBrightness = 0;

		/// <summary>
		/// Derived and not part of savedFilters: minDarkerBghBrightness minus minBrightness, e.g.
		/// 30 - 10 = 20 with the defaults.
		/// </summary>
		private int minDarkerBghDarkness = 0;

		/// <summary>
		/// Palette colours computed by RecalculatePalette1 to 6 and copied onto the swatches panel4
		/// to panel13 by RecalculateBackgroundEqvColorPanels.
		/// </summary>
		private Color backgroundFilterColorLight;

		private Color backgroundFilterColor;

		private Color backgroundFilterColorDark;

		private Color backgroundFilterColorDarker;

		private Color backgroundFilterColorSuperLight;

		private Color backgroundFilterColorLighter;

		/// <summary>
		/// Shared by all instances and never added to a form, so selectedButton is never null and
		/// UnselectButton can always run on it.
		/// </summary>
		private static Panel tmpPanel = new Panel();

		/// <summary>
		/// The selected colour before the latest change; the right-click swap and Undo read it, and
		/// selection, Randomize and Filters_Save write it.
		/// </summary>
		private Color backgroundSelectedButtonColorOld;

		/// <summary>
		/// Set by Filters_Save and never cleared, so after any Apply the closing handler no longer
		/// reverts.
		/// </summary>
		private bool filtersSaved = false;

		/// <summary>
		/// Only its hue feeds the palettes and the equivalent colours; panel3 shows it unchanged.
		/// </summary>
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

		private TrackBar trackBarMinLightness;

		private TrackBar trackBarMaxLightness;

		private TrackBar trackBarSaturLight;

		private TrackBar trackBarSaturMid;

		private TrackBar trackBarSaturDark;

		private TrackBar trackBarMinBrightness;

		private TrackBar trackBarMaxBrightness;

		private Button btnOK;

		private Button btnCancel;

		private Button btnApply;

		private Button btnDefault;

		private Button btnUndo;

		private Button btnRandomize;

		/// <summary>
		/// The palette swatch or colour container last clicked; tmpPanel while none is.
		/// </summary>
		private Panel selectedButton = tmpPanel;

		/// <summary>
		/// The filter values as last saved (Apply/OK), which Undo goes back to.
		/// </summary>
		private int[] savedFilters;
		
		/// <summary>
		/// InitializeComponent runs first because ResetFilters sets the track bars and colours
		/// panels, and the colour fields are set before ResetFilters so the first palette uses the
		/// default hue. ResetFilters leaves savedFilters holding the defaults, so Undo before any
		/// save returns to them. The bar changes pass through Field_TextChanged and enable OK,
		/// which is why OK is disabled again at the end.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PMBackgroundOptionsForm()
		{
			InitializeComponent();
			backgroundSelectedButtonColor = DefaultSelectedColor;
			backgroundSelectedButtonColorOld = DefaultSelectedColor;
			ResetFilters();
			savedFilters = CurrentFilters();
			okButtonEnabled = false;
			btnOK.Enabled = okButtonEnabled;
		}
		
		/// <summary>
		/// The colour the palettes take their hue from until a swatch is chosen.
		/// </summary>
		private static readonly Color DefaultSelectedColor = Color.FromArgb(255, 96, 112, 140);

		/// <summary>
		/// Defaults in percent: lightness range, light/mid/dark saturation ceilings, brightness range and the
		/// darker background's brightness.
		/// </summary>
		private static readonly int[] DefaultFilters = { 20, 80, 30, 40, 50, 10, 90, 30 };

		/// <summary>
		/// Snapshot in the order of DefaultFilters and AssignFilters' indices; the derived darkness
		/// is left out and recomputed on restore.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int[] CurrentFilters()
		{
			return new[] { minLightness, maxLightness, maxSaturationLight, maxSaturationMid, maxSaturationDark, minBrightness, maxBrightness, minDarkerBghBrightness };
		}

		/// <summary>
		/// Restores a snapshot through the controls, so each value reaches its field through its
		/// change handler. The bars come before textBox10 so that the darker brightness is clamped
		/// against the new range. The array needs eight entries, the first seven within the bars' 0
		/// to 100, or TrackBar.Value throws; any bar whose value actually changes also enables OK.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AssignFilters(int[] values)
		{
			trackBarMinLightness.Value = values[0];
			trackBarMaxLightness.Value = values[1];
			trackBarSaturLight.Value = values[2];
			trackBarSaturMid.Value = values[3];
			trackBarSaturDark.Value = values[4];
			trackBarMinBrightness.Value = values[5];
			trackBarMaxBrightness.Value = values[6];
			textBox10.Text = values[7].ToString();
			CalculateNthBrightness();
			RecalculateBackgroundEqvColorPanels();
		}

		/// <summary>
		/// One palette colour: the selected colour's hue at the given saturation and brightness (percent).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Color PaletteColor(int saturation, int brightness)
		{
			// Hue in degrees from GetHue; percents become 0 to 1 fractions, e.g. (50, 36) gives
			// saturation 0.5 and brightness 0.36.
			return ColorFromAhsb(255, backgroundSelectedButtonColor.GetHue(), saturation / 100f, brightness / 100f);
		}

		/// <summary>
		/// The brightness a fraction of the way from the brightness range's bottom to its top.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int BrightnessStep(double fraction)
		{
			// With the defaults 10 and 90: fraction 0.8 gives 10 + 80 × 0.8 = 74, 0.6 gives 58 and
			// 0.4 gives 42, each rounded to a whole percent.
			return (int)Math.Round(minBrightness + (maxBrightness - minBrightness) * fraction);
		}

		/// <summary>
		/// The single redraw that every change ends in. Palette colours are computed first because
		/// the swatches copy those fields, and the equivalent and sample panels follow. The
		/// Invalidate calls repaint the panels whose Paint handlers draw a gradient or text from
		/// the current fields, even when their BackColor did not change.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculateBackgroundEqvColorPanels()
		{
			RecalculatePalette1();
			RecalculatePalette2();
			RecalculatePalette3();
			RecalculatePalette4();
			RecalculatePalette5();
			RecalculatePalette6();
			panel4.BackColor = backgroundFilterColorSuperLight;
			panel5.BackColor = backgroundFilterColorLighter;
			panel6.BackColor = backgroundFilterColorLight;
			panel8.BackColor = backgroundFilterColor;
			panel12.BackColor = backgroundFilterColorDark;
			panel13.BackColor = backgroundFilterColorDarker;
			// The equivalent colours: each band's ceiling at the background's mean brightness.
			panel1.BackColor = ColorFromAhsb(255, backgroundSelectedButtonColor.GetHue(), maxSaturationLight / 100f, setBackgroundBrightness());
			panel7.BackColor = ColorFromAhsb(255, backgroundSelectedButtonColor.GetHue(), setBackgroundSaturation(), setBackgroundBrightness());
			panel10.BackColor = ColorFromAhsb(255, backgroundSelectedButtonColor.GetHue(), maxSaturationDark / 100f, setBackgroundBrightness());
			// panel3 shows the selected colour itself, not a hue-only derivative.
			panel3.BackColor = backgroundSelectedButtonColor;
			// The darkness value is used as a brightness here, so with the defaults panel21 is
			// drawn at 20% against panel23's 30%.
			panel21.BackColor = PaletteColor(maxSaturationDark, minDarkerBghDarkness);
			panel23.BackColor = PaletteColor(maxSaturationDark, minDarkerBghBrightness);
			panel11.Invalidate();
			panel21.Invalidate();
			panel23.Invalidate();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculatePalette1()
		{
			// Lightest band: the light ceiling at the top of the brightness range, e.g. 30%
			// saturation at 90% brightness with the defaults.
			backgroundFilterColorSuperLight = PaletteColor(maxSaturationLight, maxBrightness);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculatePalette2()
		{
			// Defaults: 30% saturation at brightness 74.
			backgroundFilterColorLighter = PaletteColor(maxSaturationLight, BrightnessStep(0.8));
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculatePalette3()
		{
			// Defaults: 40% saturation at brightness 58.
			backgroundFilterColorLight = PaletteColor(maxSaturationMid, BrightnessStep(0.6));
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculatePalette4()
		{
			// Defaults: 40% saturation at brightness 42.
			backgroundFilterColor = PaletteColor(maxSaturationMid, BrightnessStep(0.4));
		}
		
		/// <summary>
		/// With the defaults, (42 + 30) / 2 = 36 by integer division, at 50% saturation.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculatePalette5()
		{
			// Halfway between the mid colour and the darker background.
			backgroundFilterColorDark = PaletteColor(maxSaturationDark, (BrightnessStep(0.4) + minDarkerBghBrightness) / 2);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculatePalette6()
		{
			// Same colour as panel23's sample, so the darkest swatch matches the typed darker
			// background.
			backgroundFilterColorDarker = PaletteColor(maxSaturationDark, minDarkerBghBrightness);
		}
		
		/// <summary>
		/// Builds a Color from alpha plus hue (degrees), saturation and brightness (0 to 1), the
		/// inverse of Color.GetHue, GetSaturation and GetBrightness.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Color ColorFromAhsb(int a, float h, float s, float b)
		{
			// Zero saturation gives a grey from the brightness alone, e.g. b 0.5 gives 127.5,
			// which Math.Round takes to the even 128 on every channel.
			if (s == 0)
			{
				int grey = (int)Math.Round(b * 255);
				return Color.FromArgb(a, grey, grey, grey);
			}
			// Upper and lower channel bounds: b 0.5 with s 1 gives max 1 and min 0. Inputs must
			// stay within 0 to 1, else channels leave 0 to 255 and Color.FromArgb throws.
			float max = b < 0.5f ? b * (1 + s) : b + s - b * s;
			float min = 2 * b - max;
			// Hue as a fraction of a full turn.
			float hue = h / 360f;
			Func<float, int> channel = t =>
			{
				// The red and blue offsets of plus and minus a third can leave 0 to 1, so they are
				// wrapped back in.
				t = t < 0 ? t + 1 : t > 1 ? t - 1 : t;
				// Piecewise ramp that rises over the first sixth, holds max up to one half, falls
				// until two thirds and is min after. Hue 0 with max 1 and min 0 gives red at t 1/3
				// → 255, green at t 0 → 0 and blue at t 2/3 → 0: pure red.
				float value = t < 1 / 6f ? min + (max - min) * 6 * t : t < 0.5f ? max : t < 2 / 3f ? min + (max - min) * (2 / 3f - t) * 6 : min;
				return (int)Math.Round(value * 255);
			};
			// Red, green and blue sample the ramp a third of a turn apart.
			return Color.FromArgb(a, channel(hue + 1 / 3f), channel(hue), channel(hue - 1 / 3f));
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CalculateNthBrightness()
		{
			// The darker background's brightness, typed as a percent, kept inside the brightness range.
			int value;
			// Text that is not a whole number keeps the previous value, e.g. "abc" leaves 30.
			if (!int.TryParse(textBox10.Text, out value))
				value = minDarkerBghBrightness;
			// Clamp into the brightness range, e.g. 150 with a range of 10 to 90 becomes 90; a
			// range collapsed to 50 to 50 makes any value 50.
			minDarkerBghBrightness = Math.Max(minBrightness, Math.Min(maxBrightness, value));
			// The clamped value is written back so the box shows what is used; the comparison
			// skips the write when the box already agrees.
			if (textBox10.Text != minDarkerBghBrightness.ToString())
				textBox10.Text = minDarkerBghBrightness.ToString();
			// The derived darkness follows the new value.
			CalculateBrightnessRange();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CalculateBrightnessRange()
		{
			// The darkness left under the darker background: from it down to the range's bottom.
			minDarkerBghDarkness = minDarkerBghBrightness - minBrightness;
			// The range boxes are refreshed from the fields, which also replaces text that
			// Field_LostFocus could not parse.
			textBox11.Text = minBrightness.ToString();
			textBox12.Text = maxBrightness.ToString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChanged(object sender, EventArgs e)
		{
			minLightness = trackBarMinLightness.Value;
			// Raising the max bar runs that bar's own handler, which stores maxLightness; e.g.
			// moving min to 70 while max is 60 leaves both at 70.
			if (trackBarMaxLightness.Value < minLightness)
				trackBarMaxLightness.Value = minLightness;
			Field_TextChanged(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChange2d(object sender, EventArgs e)
		{
			// Mirror of the min handler: lowering max below min drags the min bar down through its
			// handler.
			maxLightness = trackBarMaxLightness.Value;
			if (trackBarMinLightness.Value > maxLightness)
				trackBarMinLightness.Value = maxLightness;
			Field_TextChanged(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChangeSaturLight(object sender, EventArgs e)
		{
			// Each saturation ceiling is independent; no order between the bands is enforced.
			maxSaturationLight = trackBarSaturLight.Value;
			Field_TextChanged(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChangeSaturMid(object sender, EventArgs e)
		{
			maxSaturationMid = trackBarSaturMid.Value;
			Field_TextChanged(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChangeSaturDark(object sender, EventArgs e)
		{
			maxSaturationDark = trackBarSaturDark.Value;
			Field_TextChanged(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChangeMinBrightness(object sender, EventArgs e)
		{
			// The field is stored before RecalculateBrightnessLimits so that its clamp uses the
			// new bottom.
			minBrightness = trackBarMinBrightness.Value;
			RecalculateBrightnessLimits();
			Field_TextChanged(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecalculateBrightnessLimits()
		{
			// The bottom of the brightness range never passes its top; the darker background stays inside.
			if (maxBrightness < minBrightness)
				trackBarMaxBrightness.Value = minBrightness;
			// Re-entering the stored value and parsing it again re-clamps the darker brightness
			// against the moved range, e.g. 30 with a new bottom of 40 becomes 40.
			textBox10.Text = minDarkerBghBrightness.ToString();
			CalculateNthBrightness();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogTrackBar_ValueChangeMaxBrightness(object sender, EventArgs e)
		{
			// Pushing the min bar down re-enters the min handler, which also clamps the darker
			// brightness.
			maxBrightness = trackBarMaxBrightness.Value;
			if (minBrightness > maxBrightness)
				trackBarMinBrightness.Value = maxBrightness;
			RecalculateBrightnessLimits();
			Field_TextChanged(sender, e);
		}
		
		/// <summary>
		/// Spread of the lightness range from 0 to 1; the defaults 80 - 20 give 0.6, shown as 60%
		/// by panel_Paint_DS.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private float setBackgroundUniformity()
		{
			return (maxLightness - minLightness) / 100f;
		}
		
		/// <summary>
		/// Mean of the brightness range from 0 to 1; the defaults give (10 + 90) / 200 = 0.5.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private float setBackgroundBrightness()
		{
			return (minBrightness + maxBrightness) / 200f;
		}
		
		/// <summary>
		/// Mean of the three saturation ceilings; the defaults give (30 + 40 + 50) / 300 = 0.4.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private float setBackgroundSaturation()
		{
			return (maxSaturationLight + maxSaturationMid + maxSaturationDark) / 300f;
		}
		
		/// <summary>
		/// The selected panel gets a 3-pixel frame and every other panel a 1-pixel one; selection
		/// changes call Invalidate so this runs again.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void panel_Paint(object sender, PaintEventArgs e)
		{
			panel_FrameDraw(e, (Panel)sender, sender == selectedButton ? 3 : 1);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void panel_tone_Paint(object sender, PaintEventArgs e)
		{
			// The lightness range as a band of the selected colour's tones, dark to light.
			Panel panel = (Panel)sender;
			// Draws one vertical line per pixel column, mapping x to a lightness in integer
			// arithmetic. E.g. a width of 101 with a range of 20 to 80 gives, at x 50, 20 + 60 ×
			// 50 / 100 = 50. Math.Max keeps a one-pixel panel from dividing by zero.
			for (int x = 0; x < panel.Width; x++)
			{
				int lightness = minLightness + (maxLightness - minLightness) * x / Math.Max(1, panel.Width - 1);
				// The lightness percent is used as the brightness, at the mid saturation ceiling.
				using (Pen pen = new Pen(PaletteColor(maxSaturationMid, lightness)))
					e.Graphics.DrawLine(pen, x, 0, x, panel.Height);
			}
			panel_FrameDraw(e, panel, 1);
		}
		
		/// <summary>
		/// The pen is centred on the rectangle's edge, so the rectangle is inset by half the width
		/// to keep the whole line inside; e.g. width 3 on a 76 × 52 panel draws at 1.5, 1.5, size
		/// 73 × 49.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void panel_FrameDraw(PaintEventArgs e, Panel p, double borderWidth)
		{
			using (Pen pen = new Pen(Color.Black, (float)borderWidth))
				e.Graphics.DrawRectangle(pen, (float)(borderWidth / 2), (float)(borderWidth / 2), (float)(p.Width - borderWidth), (float)(p.Height - borderWidth));
		}
		
		/// <summary>
		/// Black text on backgrounds brighter than one half and white otherwise, centred using the
		/// measured string size.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void panel_FrameDS(PaintEventArgs e, Panel p, string str)
		{
			panel_FrameDraw(e, p, 1);
			Color back = p.BackColor;
			Brush text = back.GetBrightness() > 0.5f ? Brushes.Black : Brushes.White;
			SizeF size = e.Graphics.MeasureString(str, p.Font);
			e.Graphics.DrawString(str, p.Font, text, (p.Width - size.Width) / 2, (p.Height - size.Height) / 2);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void panel_Paint_DS(object sender, PaintEventArgs e)
		{
			// Shows mean saturation and lightness spread, e.g. "40% / 60%" with the defaults.
			panel_FrameDS(e, (Panel)sender, string.Format("{0:0}% / {1:0}%", setBackgroundSaturation() * 100, setBackgroundUniformity() * 100));
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void panel_Paint_DSBrightness(object sender, PaintEventArgs e)
		{
			// panel21 shows the darkness and panel23 the brightness, e.g. "20%" and "30%" with the
			// defaults.
			panel_FrameDS(e, (Panel)sender, sender == panel21 ? minDarkerBghDarkness + "%" : minDarkerBghBrightness + "%");
		}
		
		/// <summary>
		/// KeyPreview lets the form see keys before the focused control; Enter confirms only while
		/// a change is unsaved.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PMBackgroundOptionsForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				btnCancel_Click(sender, e);
			else if (e.KeyCode == Keys.Enter && okButtonEnabled)
				btnOK_Click(sender);
		}
		
		/// <summary>
		/// Enter in either range box commits both range boxes at once; SuppressKeyPress keeps the
		/// key from reaching the box.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogFormTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter)
				return;
			Field_LostFocus(sender, e);
			e.SuppressKeyPress = true;
		}
		
		/// <summary>
		/// Enter in the darker-brightness box clamps the value and redraws without waiting for the
		/// focus to leave.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DialogFormTextBoxNthBrightness_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter)
				return;
			CalculateNthBrightness();
			RecalculateBackgroundEqvColorPanels();
			e.SuppressKeyPress = true;
		}
		
		/// <summary>
		/// Styling shared by swatches and containers: no border, since panel_Paint draws the frame,
		/// and a hand cursor to show the panel can be clicked.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void PanelOutlook(Panel panel)
		{
			panel.BorderStyle = BorderStyle.None;
			panel.Cursor = Cursors.Hand;
			panel.Margin = new Padding(3);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void button_Reset(object sender)
		{
			// A reset in one group puts that group's filters back to their defaults.
			Control group = sender as Control;
			// Walks up to the enclosing group box; the double-click wiring passes the group
			// itself, so the loop stops at once.
			while (group != null && !(group is GroupBox))
				group = group.Parent;
			if (group == groupBox2)
			{
				trackBarMinLightness.Value = DefaultFilters[0];
				trackBarMaxLightness.Value = DefaultFilters[1];
			}
			else if (group == groupBox4)
			{
				trackBarSaturLight.Value = DefaultFilters[2];
				trackBarSaturMid.Value = DefaultFilters[3];
				trackBarSaturDark.Value = DefaultFilters[4];
			}
			else if (group == groupBox6)
			{
				trackBarMinBrightness.Value = DefaultFilters[5];
				trackBarMaxBrightness.Value = DefaultFilters[6];
				// The darker brightness is set after the range bars so that CalculateNthBrightness
				// clamps it against the default range.
				textBox10.Text = DefaultFilters[7].ToString();
				CalculateNthBrightness();
			}
			else
				ResetFilters();
			RecalculateBackgroundEqvColorPanels();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void groupBoxFilters_MouseLeave(object sender, EventArgs e)
		{
			// Leaving a group takes what was typed in its fields.
			if (textBox11.Focused || textBox12.Focused)
				Field_LostFocus(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ResetFilters()
		{
			AssignFilters(DefaultFilters);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void BackgroundOptionsPanel_Click(object sender, EventArgs e)
		{
			Panel panel = sender as Panel;
			if (panel == null)
				return;
			// The old selection loses its padding and thick frame first. The clicked panel's
			// colour then becomes the hue source, and the previous colour is kept for right-click
			// and Undo.
			UnselectButton(selectedButton);
			selectedButton = panel;
			backgroundSelectedButtonColorOld = backgroundSelectedButtonColor;
			backgroundSelectedButtonColor = panel.BackColor;
			UpdateSelectedButton();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateSelectedButton()
		{
			// Padding 2 marks the selection, and Invalidate repaints it with panel_Paint's 3-pixel
			// frame; a colour change counts as unsaved, so OK is enabled.
			selectedButton.Padding = new Padding(2);
			selectedButton.Invalidate();
			okButtonEnabled = true;
			btnOK.Enabled = okButtonEnabled;
			RecalculateBackgroundEqvColorPanels();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UnselectButton(Panel panel)
		{
			// Also applied to tmpPanel, where it has no visible effect.
			panel.Padding = Padding.Empty;
			panel.Invalidate();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void buttonAssignDefault_Click()
		{
			// Back to the default colour with no selection; the filters follow through
			// AssignFilters, which also redraws.
			UnselectButton(selectedButton);
			selectedButton = tmpPanel;
			backgroundSelectedButtonColorOld = backgroundSelectedButtonColor;
			backgroundSelectedButtonColor = DefaultSelectedColor;
			ResetFilters();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnOK_Click(object sender)
		{
			// Saves before closing, so the closing handler sees DialogResult OK and does not
			// revert.
			Filters_Save(sender, EventArgs.Empty);
			DialogResult = DialogResult.OK;
			Close();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Filters_Save(object sender, EventArgs e)
		{
			// Snapshot for Undo; the current colour becomes the "old" one, so Undo and right-click
			// return to it.
			savedFilters = CurrentFilters();
			backgroundSelectedButtonColorOld = backgroundSelectedButtonColor;
			filtersSaved = true;
			okButtonEnabled = false;
			btnOK.Enabled = okButtonEnabled;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Field_LostFocus(object sender, EventArgs e)
		{
			// The brightness range fields set their track bars, inside the bars' range.
			int value;
			// Text that is not a number is ignored; a number is clamped to the bar, e.g. 150
			// becomes 100 and -5 becomes 0, and the bar's handler then keeps min no greater than
			// max.
			if (int.TryParse(textBox11.Text, out value))
				trackBarMinBrightness.Value = Math.Max(trackBarMinBrightness.Minimum, Math.Min(trackBarMinBrightness.Maximum, value));
			if (int.TryParse(textBox12.Text, out value))
				trackBarMaxBrightness.Value = Math.Max(trackBarMaxBrightness.Minimum, Math.Min(trackBarMaxBrightness.Maximum, value));
			CalculateBrightnessRange();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void eqvColorContainer_Paint(object sender, EventArgs e)
		{
			// Wired to the form's Load, so the panels are coloured once before the form is first
			// shown.
			RecalculateBackgroundEqvColorPanels();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Field_Enter(object sender, EventArgs e)
		{
			// Selecting the whole text on entry lets a typed value replace the old one.
			TextBox field = sender as TextBox;
			if (field != null)
				field.SelectAll();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Field_TextChanged(object sender, EventArgs e)
		{
			// Shared by every bar handler and the three text boxes: any edit counts as unsaved and
			// redraws everything.
			okButtonEnabled = true;
			btnOK.Enabled = okButtonEnabled;
			RecalculateBackgroundEqvColorPanels();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// The closing handler then returns to the saved filters unless something was applied.
			DialogResult = DialogResult.Cancel;
			Close();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnApply_Click(object sender, EventArgs e)
		{
			// Saves without closing; Undo and closing afterwards return to this snapshot.
			Filters_Save(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnDefault_Click(object sender, EventArgs e)
		{
			buttonAssignDefault_Click();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnUndo_Click(object sender, EventArgs e)
		{
			// Back to the filters and colour as last saved.
			backgroundSelectedButtonColor = backgroundSelectedButtonColorOld;
			// The colour is restored before AssignFilters so its redraw uses the saved hue. The
			// bars' change events enable OK again, so OK is disabled after them.
			AssignFilters(savedFilters);
			okButtonEnabled = false;
			btnOK.Enabled = okButtonEnabled;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PMBackgroundOptionsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing other than by OK keeps the filters as last saved.
			if (DialogResult != DialogResult.OK && !filtersSaved)
				btnUndo_Click(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void backgroundFilterColorContainerSelect_MouseDown(object sender, MouseEventArgs e)
		{
			// The right button takes the selected colour back to the one before.
			if (e.Button != MouseButtons.Right)
				return;
			// A swap, so a second right-click returns to the first colour.
			Color current = backgroundSelectedButtonColor;
			backgroundSelectedButtonColor = backgroundSelectedButtonColorOld;
			backgroundSelectedButtonColorOld = current;
			UpdateSelectedButton();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void backgroundFilterColorContainerLight_MouseDown(object sender, MouseEventArgs e)
		{
			// Only the left button selects the container's colour as the new hue source; panel7,
			// panel10, panel21 and panel23 use identical handlers.
			if (e.Button == MouseButtons.Left)
				BackgroundOptionsPanel_Click(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void backgroundFilterColorContainer_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				BackgroundOptionsPanel_Click(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void backgroundFilterColorContainerDark_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				BackgroundOptionsPanel_Click(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void backgroundFilterColorContainerDeep_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				BackgroundOptionsPanel_Click(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void backgroundFilterColorContainerDarker_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				BackgroundOptionsPanel_Click(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnRandomize_Click(object sender, EventArgs e)
		{
			// A random hue at the selected colour's saturation and brightness.
			Random random = new Random();
			backgroundSelectedButtonColorOld = backgroundSelectedButtonColor;
			// random.Next(360) gives 0 to 359 degrees; a grey selected colour has saturation 0, so
			// ColorFromAhsb returns the same grey.
			backgroundSelectedButtonColor = ColorFromAhsb(255, random.Next(360), backgroundSelectedButtonColor.GetSaturation(), backgroundSelectedButtonColor.GetBrightness());
			UpdateSelectedButton();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// components owns the tooltip, so it is released here.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds and wires the controls. The docked containers are added in the reverse of their
		/// on-screen order, because WinForms docks the last-added control first. A double-click on
		/// a group resets that group, and textBox10 commits on Enter or when it loses focus. The
		/// final redraw is left to Load.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			toolTip1 = new ToolTip(components);
			splitContainer1 = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
			splitContainer2 = new Panel { Dock = DockStyle.Right, Width = 260 };
			tableLayoutPanel2 = new TableLayoutPanel { Dock = DockStyle.Top, Height = 120, ColumnCount = 3, RowCount = 2 };
			groupBox2 = new GroupBox { Text = "Lightness", Dock = DockStyle.Top, Height = 150 };
			groupBox4 = new GroupBox { Text = "Saturation", Dock = DockStyle.Top, Height = 200 };
			groupBox6 = new GroupBox { Text = "Brightness", Dock = DockStyle.Top, Height = 200 };
			trackBarMinLightness = new TrackBar { Name = "trackBarMinLightness", Maximum = 100, TickFrequency = 10, Dock = DockStyle.Top };
			trackBarMaxLightness = new TrackBar { Name = "trackBarMaxLightness", Maximum = 100, TickFrequency = 10, Dock = DockStyle.Top };
			trackBarSaturLight = new TrackBar { Name = "trackBarSaturLight", Maximum = 100, TickFrequency = 10, Dock = DockStyle.Top };
			trackBarSaturMid = new TrackBar { Name = "trackBarSaturMid", Maximum = 100, TickFrequency = 10, Dock = DockStyle.Top };
			trackBarSaturDark = new TrackBar { Name = "trackBarSaturDark", Maximum = 100, TickFrequency = 10, Dock = DockStyle.Top };
			trackBarMinBrightness = new TrackBar { Name = "trackBarMinBrightness", Maximum = 100, TickFrequency = 10, Dock = DockStyle.Top };
			trackBarMaxBrightness = new TrackBar { Name = "trackBarMaxBrightness", Maximum = 100, TickFrequency = 10, Dock = DockStyle.Top };
			panel11 = new Panel { Name = "panel11", Dock = DockStyle.Top, Height = 24 };
			panel1 = new Panel { Name = "panel1" };
			panel7 = new Panel { Name = "panel7" };
			panel10 = new Panel { Name = "panel10" };
			panel3 = new Panel { Name = "panel3", Dock = DockStyle.Top, Height = 40 };
			panel4 = new Panel { Name = "panel4" };
			panel5 = new Panel { Name = "panel5" };
			panel6 = new Panel { Name = "panel6" };
			panel8 = new Panel { Name = "panel8" };
			panel12 = new Panel { Name = "panel12" };
			panel13 = new Panel { Name = "panel13" };
			panel21 = new Panel { Name = "panel21", Dock = DockStyle.Left, Width = 80 };
			panel23 = new Panel { Name = "panel23", Dock = DockStyle.Right, Width = 80 };
			textBox10 = new TextBox { Name = "textBox10", Dock = DockStyle.Top };
			textBox11 = new TextBox { Name = "textBox11", Dock = DockStyle.Top };
			textBox12 = new TextBox { Name = "textBox12", Dock = DockStyle.Top };
			btnOK = new Button { Name = "btnOK", Text = "OK" };
			btnCancel = new Button { Name = "btnCancel", Text = "Cancel" };
			btnApply = new Button { Name = "btnApply", Text = "Apply" };
			btnDefault = new Button { Name = "btnDefault", Text = "Default" };
			btnUndo = new Button { Name = "btnUndo", Text = "Undo" };
			btnRandomize = new Button { Name = "btnRandomize", Text = "Randomize" };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 64 };
			Panel darker = new Panel { Dock = DockStyle.Top, Height = 40 };

			trackBarMinLightness.ValueChanged += DialogTrackBar_ValueChanged;
			trackBarMaxLightness.ValueChanged += DialogTrackBar_ValueChange2d;
			trackBarSaturLight.ValueChanged += DialogTrackBar_ValueChangeSaturLight;
			trackBarSaturMid.ValueChanged += DialogTrackBar_ValueChangeSaturMid;
			trackBarSaturDark.ValueChanged += DialogTrackBar_ValueChangeSaturDark;
			trackBarMinBrightness.ValueChanged += DialogTrackBar_ValueChangeMinBrightness;
			trackBarMaxBrightness.ValueChanged += DialogTrackBar_ValueChangeMaxBrightness;
			foreach (TextBox field in new[] { textBox10, textBox11, textBox12 })
			{
				field.Enter += Field_Enter;
				field.TextChanged += Field_TextChanged;
			}
			textBox10.KeyDown += DialogFormTextBoxNthBrightness_KeyDown;
			textBox10.LostFocus += (sender, e) => { CalculateNthBrightness(); RecalculateBackgroundEqvColorPanels(); };
			textBox11.KeyDown += DialogFormTextBox_KeyDown;
			textBox12.KeyDown += DialogFormTextBox_KeyDown;
			textBox11.LostFocus += Field_LostFocus;
			textBox12.LostFocus += Field_LostFocus;
			foreach (Panel swatch in new[] { panel4, panel5, panel6, panel8, panel12, panel13 })
			{
				PanelOutlook(swatch);
				swatch.Size = new Size(76, 52);
				swatch.Paint += panel_Paint;
				swatch.Click += BackgroundOptionsPanel_Click;
				tableLayoutPanel2.Controls.Add(swatch);
			}
			foreach (Panel container in new[] { panel1, panel7, panel10 })
			{
				PanelOutlook(container);
				container.Size = new Size(76, 30);
				container.Paint += panel_Paint;
			}
			PanelOutlook(panel3);
			panel3.Paint += panel_Paint;
			panel3.MouseDown += backgroundFilterColorContainerSelect_MouseDown;
			panel1.MouseDown += backgroundFilterColorContainerLight_MouseDown;
			panel7.MouseDown += backgroundFilterColorContainer_MouseDown;
			panel10.MouseDown += backgroundFilterColorContainerDark_MouseDown;
			panel21.MouseDown += backgroundFilterColorContainerDeep_MouseDown;
			panel23.MouseDown += backgroundFilterColorContainerDarker_MouseDown;
			panel11.Paint += panel_tone_Paint;
			panel21.Paint += panel_Paint_DSBrightness;
			panel23.Paint += panel_Paint_DSBrightness;
			panel7.Paint += panel_Paint_DS;
			foreach (GroupBox group in new[] { groupBox2, groupBox4, groupBox6 })
			{
				group.MouseLeave += groupBoxFilters_MouseLeave;
				group.DoubleClick += (sender, e) => button_Reset(sender);
			}
			btnOK.Click += (sender, e) => btnOK_Click(sender);
			btnCancel.Click += btnCancel_Click;
			btnApply.Click += btnApply_Click;
			btnDefault.Click += btnDefault_Click;
			btnUndo.Click += btnUndo_Click;
			btnRandomize.Click += btnRandomize_Click;
			toolTip1.SetToolTip(panel3, "Right click: the colour before");
			toolTip1.SetToolTip(textBox10, "Darker background brightness (%)");

			FlowLayoutPanel bands = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 36 };
			bands.Controls.AddRange(new Control[] { panel1, panel7, panel10 });
			groupBox2.Controls.Add(trackBarMaxLightness);
			groupBox2.Controls.Add(trackBarMinLightness);
			groupBox2.Controls.Add(panel11);
			groupBox4.Controls.Add(bands);
			groupBox4.Controls.Add(trackBarSaturDark);
			groupBox4.Controls.Add(trackBarSaturMid);
			groupBox4.Controls.Add(trackBarSaturLight);
			darker.Controls.Add(panel21);
			darker.Controls.Add(panel23);
			groupBox6.Controls.Add(darker);
			groupBox6.Controls.Add(textBox10);
			groupBox6.Controls.Add(textBox12);
			groupBox6.Controls.Add(textBox11);
			groupBox6.Controls.Add(trackBarMaxBrightness);
			groupBox6.Controls.Add(trackBarMinBrightness);
			splitContainer1.Controls.Add(groupBox6);
			splitContainer1.Controls.Add(groupBox4);
			splitContainer1.Controls.Add(groupBox2);
			splitContainer2.Controls.Add(tableLayoutPanel2);
			splitContainer2.Controls.Add(panel3);
			buttons.Controls.AddRange(new Control[] { btnOK, btnCancel, btnApply, btnDefault, btnUndo, btnRandomize });
			Controls.Add(splitContainer1);
			Controls.Add(splitContainer2);
			Controls.Add(buttons);
			Text = "Background options";
			ClientSize = new Size(620, 620);
			KeyPreview = true;
			StartPosition = FormStartPosition.CenterParent;
			KeyDown += PMBackgroundOptionsForm_KeyDown;
			FormClosing += PMBackgroundOptionsForm_FormClosing;
			Load += eqvColorContainer_Paint;
		}
	}
}
