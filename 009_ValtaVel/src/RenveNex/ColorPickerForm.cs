/*
 * Keeps one color in the hsl field and lets the user change it by clicking the hue strip (VSpect)
 * or the saturation panel, or by typing hex or hue text. Every input path writes into hsl first.
 * RenderAll then repaints the panels and sets the preview panel vybor's back color, and
 * UpdateColorInputs rewrites the text boxes from hsl. The bypassColorChanges flag is raised around
 * programmatic text writes so the TextChanged handlers do not feed those writes back in.
 * SelectedColor reads and replaces the result as RGB, and the Load handler sets the starting hue
 * 255, saturation 100 and value 50.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using ValtaVel;
using PelleVio;

namespace RenveNex
{
    public class ColorPickerForm : Form
    {
        /// <summary>
        /// The working color: every setter, mouse handler and text handler writes here, and every
        /// display is rebuilt from it.
        /// </summary>
        private HSLColor hsl;
        /// <summary>
        /// True while code itself is writing the text boxes; tbHue_TextChanged and
        /// txtHex_TextChanged return at once when it is set.
        /// </summary>
        private bool bypassColorChanges;
        /// <summary>
        /// Set by a mouse down on the hue strip, and cleared by the mouse up handler or by the next
        /// mouse move.
        /// </summary>
        private bool dragHue;
        /// <summary>
        /// Set by a mouse down on pnlSaturation and cleared when the mouse goes up.
        /// </summary>
        private bool dragSaturation;
        private IContainer components;
        private Panel pnlHueInner;
        private Panel pnlSaturation;
        private TableLayoutPanel layout;
        private Panel VSpect;
        private TextBox txtHex;
        private TextBox txtB;
        private TextBox txtG;
        private GroupBox grpRGB;
        private ToolTip TipHelp;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label1;
        private TextBox txtV;
        private TextBox txtS;
        private TextBox txtH;
        private Label label9;
        private Label label7;
        private Label label6;
        private Label label5;
        private TextBox txtHTML;
        private Label label10;
        private GroupBox groupBox3;
        private Panel vybor;

        public Color SelectedColor
        {
          get
          {
            // Rebuilding from the packed ARGB int gives a plain Color value with no known-color
            // name attached.
            return Color.FromArgb(this.hsl.ToRGB().ToArgb());
          }
          set
          {
            // After hsl takes the new color, the hue strip, the panels and the text boxes are
            // refreshed in that order.
            this.hsl.FromRGB(value);
            this.RenderHueSpectrum();
            this.RenderAll();
            this.UpdateColorInputs();
          }
        }

        private void UpdateColorInputs()
        {
          // The previous flag is saved and restored rather than cleared, so a caller that already
          // set it, such as txtHex_TextChanged, keeps it set after this returns.
          bool bypass = this.bypassColorChanges;
          this.bypassColorChanges = true;
          Color color = this.hsl.ToRGB();
          // Each channel becomes two lowercase hex digits; for example, R 255, G 8, B 0 gives
          // "ff0800".
          string hex = Convert.ToString((int) color.R, 16).PadLeft(2, '0') + Convert.ToString((int) color.G, 16).PadLeft(2, '0') + Convert.ToString((int) color.B, 16).PadLeft(2, '0');
          // A case-insensitive match leaves typed text like "FF0800" untouched instead of
          // overwriting it with the lowercase form.
          if (!string.Equals(this.txtHex.Text, hex, StringComparison.OrdinalIgnoreCase))
            this.txtHex.Text = hex;
          this.txtHTML.Text = "#" + hex;
          this.txtG.Text = ((int) color.G).ToString();
          this.txtB.Text = ((int) color.B).ToString();
          this.txtH.Text = this.hsl.Hue.ToString();
          // Saturation and luminance are fractions from 0 to 1, shown as whole percents; for
          // example, 0.456 shows as 46.
          this.txtS.Text = ((int) Math.Round(this.hsl.Saturation * 100.0)).ToString();
          this.txtV.Text = ((int) Math.Round(this.hsl.Luminance * 100.0)).ToString();
          this.bypassColorChanges = bypass;
        }

        public ColorPickerForm()
        {
          // The icon is read from an embedded resource of the assembly that holds ControlSettings;
          // when that resource is absent the stream is null and the default form icon stays.
          using (System.IO.Stream manifestResourceStream = Assembly.GetAssembly(typeof (ControlSettings)).GetManifestResourceStream("TelbeRo.RenveNex.FENDETOLogoIcon.ico"))
          {
            if (manifestResourceStream != null)
              this.Icon = new Icon(manifestResourceStream);
          }
          this.InitializeComponent();
          // Starts as transparent black; the Load handler then sets hue, saturation and value.
          this.hsl = new HSLColor(Color.FromArgb(0, 0, 0, 0));
          this.bypassColorChanges = false;
          this.dragHue = false;
          this.dragSaturation = false;
          this.layout.Focus();
        }

        private void initalisationFin()
        {
        }

        /// <summary>
        /// Event-style overload that ignores the sender and refreshes the text boxes from hsl.
        /// </summary>
        private void UpdateColorInputs(object sender)
        {
          this.UpdateColorInputs();
        }

        /// <summary>
        /// Values below 0 become 0 and values above 360 also become 0, while 360 itself is kept;
        /// the box, panels and text boxes are then refreshed.
        /// </summary>
        private void SetHue(int hue)
        {
          if (hue < 0)
            hue = 0;
          if (hue > 360)
            hue = 0;
          this.hsl.Hue = hue;
          this.txtH.Text = hue.ToString();
          this.RenderAll();
          this.UpdateColorInputs();
        }

        private void SetSaturation(int saturation)
        {
          if (saturation < 0)
            saturation = 0;
          if (saturation > 100)
            saturation = 100;
          // The input is clamped to 0..100 and then turned into a fraction, so 75 gives 0.75.
          this.hsl.Saturation = (double) saturation * 1.0 / 100.0;
          this.txtS.Text = saturation.ToString();
          this.RenderAll();
          this.UpdateColorInputs();
        }

        private void SetValue(int value)
        {
          if (value < 0)
            value = 0;
          if (value > 100)
            value = 100;
          // Same scaling as SetSaturation, applied to luminance: 50 gives 0.5.
          this.hsl.Luminance = (double) value * 1.0 / 100.0;
          this.txtV.Text = value.ToString();
          this.RenderAll();
          this.UpdateColorInputs();
        }

        /// <summary>
        /// The x position is scaled over the width of pnlHueInner, not VSpect, and the last pixel
        /// maps to 360. With a width of 28, x = 14 gives 14 / 27 * 360 = 186.7, which rounds to
        /// 187.
        /// </summary>
        private void VSpect_MouseDown(object sender, MouseEventArgs e)
        {
          this.dragHue = true;
          if (e.X > this.pnlHueInner.Width - 1)
            this.SetHue(360);
          else if (e.X < 1)
            this.SetHue(0);
          else
            this.SetHue((int) Math.Round((double) e.X / (double) (this.pnlHueInner.Width - 1) * 360.0));
        }

        private void VSpect_MouseMove(object sender, MouseEventArgs e)
        {
          if (this.dragHue)
          {
            if (e.X > this.pnlHueInner.Width - 1)
              this.SetHue(360);
            else if (e.X < 1)
              this.SetHue(0);
            else
              this.SetHue((int) Math.Round((double) e.X / (double) (this.pnlHueInner.Width - 1) * 360.0));
            // After one hue update both drag flags are cleared, so later moves change nothing
            // until the next mouse down.
            this.dragHue = false;
            this.dragSaturation = false;
          }
          // This saturation path is reached only when no hue drag was active and a saturation drag
          // is still flagged; it scales x over pnlSaturation's width.
          if (!this.dragSaturation)
            return;
          if (e.X >= this.pnlSaturation.Width)
            this.SetSaturation(100);
          else if (e.X <= 1)
            this.SetSaturation(0);
          else
            this.SetSaturation((int) Math.Round((double) e.X / (double) this.pnlSaturation.Width * 100.0));
        }

        /// <summary>
        /// x is scaled over the panel width to a percent: with the 320 width set in
        /// InitializeComponent, x = 160 gives 50. An x of 1 or less gives 0, and an x at or past
        /// the width gives 100.
        /// </summary>
        private void pnlSaturation_MouseDown(object sender, MouseEventArgs e)
        {
          this.dragSaturation = true;
          if (e.X >= this.pnlSaturation.Width)
            this.SetSaturation(100);
          else if (e.X <= 1)
            this.SetSaturation(0);
          else
            this.SetSaturation((int) Math.Round((double) e.X / (double) this.pnlSaturation.Width * 100.0));
        }

        /// <summary>
        /// Handles mouse up on both VSpect and pnlSaturation and ends whichever drag is flagged;
        /// ending a hue drag also rebuilds the spectrum bitmap.
        /// </summary>
        private void Combos_ColorChanged(object sender, MouseEventArgs e)
        {
          if (this.dragHue)
          {
            this.dragHue = false;
            this.RenderHueSpectrum();
            this.RenderAll();
            this.UpdateColorInputs();
          }
          if (!this.dragSaturation)
            return;
          this.dragSaturation = false;
          this.RenderAll();
          this.UpdateColorInputs();
        }

        /// <summary>
        /// Each setter repaints and refreshes the text boxes on its own, so the starting color is
        /// built up in three steps before the final repaint.
        /// </summary>
        private void ColorPickerForm_Load(object sender, EventArgs e)
        {
          this.SetHue(255);
          this.RenderHueSpectrum();
          this.SetSaturation(100);
          this.SetValue(50);
          this.RenderAll();
          this.vybor.Invalidate();
          this.VSpect.Invalidate();
        }

        /// <summary>
        /// Draws one vertical line per column, with hue x / width * 360; for a width of 321, x =
        /// 160 gives 179.4, which rounds to 179. The loop stops at width - 2, so the last two
        /// columns keep the new bitmap's transparent pixels. Each call replaces VSpect's background
        /// with a new bitmap.
        /// </summary>
        private void RenderHueSpectrum()
        {
          int width = this.VSpect.Width;
          int height = this.VSpect.Height;
          Bitmap image = new Bitmap(width, height);
          Graphics graphics = Graphics.FromImage(image);
          HSLColor hslColor = new HSLColor(Color.Red);
          for (int x = 0; x < width - 2; ++x)
          {
            hslColor.Hue = (int) Math.Round((double) x / (double) width * 360.0);
            Color color = hslColor.ToRGB();
            graphics.DrawLine(new Pen(color), x, 0, x, height);
          }
          graphics.Flush();
          graphics.Dispose();
          this.VSpect.BackgroundImage = image;
        }

        /// <summary>
        /// Fills the panel from the bottom with a gradient from green to an empty Color, reaching
        /// value percent of its height, then draws the panel's background image over that span.
        /// With height 320 and value 25, the fill reaches 80 pixels up.
        /// </summary>
        private void RenderGradient(PaintEventArgs e, Panel p, double value)
        {
          Color color1 = new Color();
          if (!Utils.IsDisposed <Control>(p))
          {
            int fillHeight = (int) Math.Round((double) p.Height * value / 100.0);
            Graphics graphics = e.Graphics;
            Color color2 = Color.FromArgb(22, (int) byte.MaxValue, 22);
            Point point1 = new Point(0, p.Height - 1);
            Point point2 = new Point(0, p.Height - 1 - fillHeight);
            Color color3 = color2;
            Color color4 = color1;
            LinearGradientBrush linearGradientBrush = new LinearGradientBrush(point1, point2, color3, color4);
            graphics.FillRectangle(linearGradientBrush, new Rectangle(0, p.Height - 1, p.Width, p.Height - 1));
            e.Graphics.DrawImage(p.BackgroundImage, new Rectangle(0, p.Height - 1 - fillHeight, p.Width, p.Height - 1), new Rectangle(0, p.Height - 1 - fillHeight, p.Width, p.Height - 1), GraphicsUnit.Pixel);
          }
        }

        /// <summary>
        /// Draws a light green to transparent gradient along the bottom edge, then a small figure
        /// in the top-left corner. The figure starts as a 20x20 dark gradient square at (10, 18),
        /// then WhiteSmoke squares are painted over it in order: 20x20 at (10, 9), then 10x10 at
        /// (0, 9) and at (10, 19).
        /// </summary>
        private void RenderGradient(PaintEventArgs e, Panel p, string start)
        {
          if (!Utils.IsDisposed <Control>(p))
          {
            Graphics graphics = e.Graphics;
            Color lightGreen = Color.LightGreen;
            Point point1 = new Point(0, p.Height - 1);
            Point point2 = new Point(p.Width, p.Height - 1);
            Color color1 = lightGreen;
            Color transparent = Color.Transparent;
            LinearGradientBrush linearGradientBrush = new LinearGradientBrush(point1, point2, color1, transparent);
            graphics.FillRectangle(linearGradientBrush, new Rectangle(0, p.Height - 1, p.Width, p.Height - 1));
            int num = 10;
            Rectangle rectangle1 = new Rectangle(num, (num-1)*2, num*2, num*2);
            Rectangle rectangle2 = new Rectangle( num, num-1, num*2, num*2);
            Rectangle rectangle3 = new Rectangle(rectangle1.Left - num, num - 1, num, num);
            Rectangle rectangle4 = new Rectangle(rectangle3.Location, rectangle3.Size);
            rectangle4.Offset(num, num);
            LinearGradientBrush linearGradientBrush1 = new LinearGradientBrush(rectangle1, Color.FromArgb(51, 51, 51), Color.FromArgb(68, 68, 68), 45.0f);
            e.Graphics.FillRectangle(linearGradientBrush1, rectangle1);
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, rectangle2);
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, rectangle3);
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, rectangle4);
          }
        }

        /// <summary>
        /// Paints the corner figure on VSpect through the string overload.
        /// </summary>
        private void pnlHueOuter_Paint(object sender, PaintEventArgs e)
        {
          this.RenderGradient(e, this.VSpect, this.hsl.ToString());
        }

        private void pnlHue_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Wired to pnlSaturation's Paint event.
        /// </summary>
        private void Panel1_Paint(object sender, PaintEventArgs e)
        {
          this.RenderGradient(e, this.pnlSaturation, Color.Black.ToString());
        }

        /// <summary>
        /// Invalidate followed by Update makes each panel repaint before this returns instead of
        /// waiting for a queued paint message, so drags show at once.
        /// </summary>
        private void RenderAll()
        {
          this.pnlHueInner.Invalidate();
          this.pnlHueInner.Update();
          this.pnlSaturation.Invalidate();
          this.pnlSaturation.Update();
          this.vybor.BackColor = this.hsl.ToRGB();
        }

        /// <summary>
        /// Programmatic writes and text that is not an integer are ignored; the range handling
        /// matches SetHue.
        /// </summary>
        private void tbHue_TextChanged(object sender, EventArgs e)
        {
          if (this.bypassColorChanges)
            return;
          int hue;
          if (!int.TryParse(this.txtH.Text, out hue))
            return;
          if (hue < 0)
            hue = 0;
          if (hue > 360)
            hue = 0;
          this.SetHue(hue);
        }

        /// <summary>
        /// True only for integers 0 through 255, so "256" or "abc" gives false.
        /// </summary>
        private bool textIntIsValid(string value)
        {
          int result;
          if (int.TryParse(value, out result))
            return result >= 0 && result <= 255;
          return false;
        }

        /// <summary>
        /// Needs exactly six characters that parse as hex; for example, "ff8000" gives 16744448 and
        /// passes, while "ff80" fails on length.
        /// </summary>
        private bool textHexIsValid(string value)
        {
          int result;
          if (value.Length == 6 && int.TryParse(value, System.Globalization.NumberStyles.HexNumber, (IFormatProvider) null, out result))
            return result >= 0 && result <= 16777215;
          return false;
        }

        private void txtHex_TextChanged(object sender, EventArgs e)
        {
          if (this.bypassColorChanges || !this.textHexIsValid(this.txtHex.Text))
            return;
          // Holding the flag stops the writes below, to txtG, txtB and the other boxes, from
          // re-entering this handler or tbHue_TextChanged.
          this.bypassColorChanges = true;
          // The "#" prefix lets ColorTranslator.FromHtml read the six digits as RRGGBB.
          Color color = ColorTranslator.FromHtml("#" + this.txtHex.Text);
          this.hsl.FromRGB(color);
          this.RenderHueSpectrum();
          this.txtG.Text = ((int) color.G).ToString();
          this.txtB.Text = ((int) color.B).ToString();
          this.RenderAll();
          this.UpdateColorInputs();
          this.bypassColorChanges = false;
        }

        /// <summary>
        /// components holds the ToolTip created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
          if(disposing)
          {
            this.components.Dispose();
          }
          base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the mouse events of VSpect and pnlSaturation, the
        /// TextChanged events of txtHex, txtH, txtS and txtV, and the Load event; the layout is a
        /// single-column table.
        /// </summary>
        private void InitializeComponent()
        {
          this.components = new Container();
          this.pnlHueInner = new Panel();
          this.pnlSaturation = new Panel();
          this.layout = new TableLayoutPanel();
          this.VSpect = new Panel();
          this.txtHex = new TextBox();
          this.txtB = new TextBox();
          this.txtG = new TextBox();
          this.grpRGB = new GroupBox();
          this.label10 = new Label();
          this.label3 = new Label();
          this.label4 = new Label();
          this.label2 = new Label();
          this.groupBox3 = new GroupBox();
          this.txtHTML = new TextBox();
          this.label1 = new Label();
          this.label5 = new Label();
          this.label6 = new Label();
          this.label7 = new Label();
          this.txtH = new TextBox();
          this.txtS = new TextBox();
          this.txtV = new TextBox();
          this.label9 = new Label();
          this.TipHelp = new ToolTip(this.components);
          this.vybor = new Panel();
          this.layout.SuspendLayout();
          this.grpRGB.SuspendLayout();
          this.groupBox3.SuspendLayout();
          this.SuspendLayout();
          this.pnlHueInner.Location = new Point(6, 78);
          this.pnlHueInner.Margin = new Padding(0);
          this.pnlHueInner.Name = "pnlHueInner";
          this.pnlHueInner.Size = new Size(28, 320);
          this.pnlHueInner.TabIndex = 0;
          this.pnlSaturation.BorderStyle = BorderStyle.Fixed3D;
          this.pnlSaturation.Location = new Point(64, 78);
          this.pnlSaturation.Margin = new Padding(0);
          this.pnlSaturation.Name = "pnlSaturation";
          this.pnlSaturation.Size = new Size(320, 320);
          this.pnlSaturation.TabIndex = 1;
          this.pnlSaturation.Tag = "Y";
          this.pnlSaturation.MouseDown += new MouseEventHandler(this.pnlSaturation_MouseDown);
          this.pnlSaturation.MouseUp += new MouseEventHandler(this.Combos_ColorChanged);
          this.pnlSaturation.Paint += new PaintEventHandler(this.Panel1_Paint);
          this.layout.AutoSize = true;
          this.layout.ColumnCount = 1;
          this.layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
          this.layout.Controls.Add(this.VSpect, 0, 4);
          this.layout.Controls.Add(this.pnlHueInner, 0, 5);
          this.layout.Controls.Add(this.pnlSaturation, 0, 6);
          this.layout.Controls.Add(this.grpRGB, 0, 1);
          this.layout.Controls.Add(this.vybor, 0, 7);
          this.layout.Dock = DockStyle.Fill;
          this.layout.Location = new Point(0, 0);
          this.layout.Name = "layout";
          this.layout.RowCount = 7;
          this.layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 15f));
          this.layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 50f));
          this.layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 8f));
          this.layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 50f));
          this.layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
          this.layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 320f));
          this.layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 50f));
          this.layout.Size = new Size(434, 480);
          this.layout.TabIndex = 4;
          this.layout.TabStop = true;
          this.VSpect.Location = new Point(65, 33);
          this.VSpect.Margin = new Padding(0);
          this.VSpect.Name = "VSpect";
          this.VSpect.Size = new Size(321, 30);
          this.VSpect.TabIndex = 1;
          this.VSpect.Tag = "XY";
          this.VSpect.MouseDown += new MouseEventHandler(this.VSpect_MouseDown);
          this.VSpect.MouseMove += new MouseEventHandler(this.VSpect_MouseMove);
          this.VSpect.MouseUp += new MouseEventHandler(this.Combos_ColorChanged);
            //texte hexa
          this.txtHex.Anchor = AnchorStyles.Left | AnchorStyles.Right;
          this.txtHex.Font = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
          this.txtHex.Location = new Point(139, 15);
          this.txtHex.MaxLength = 6;
          this.txtHex.Name = "txtHex";
          this.txtHex.Size = new Size(58, 20);
          this.txtHex.TabIndex = 23;
          this.txtHex.TabStop = true;
          this.txtHex.Tag = "HTML";
          this.txtHex.TextChanged += new EventHandler(this.txtHex_TextChanged);
            //texte blue
          this.txtB.Font = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
          this.txtB.Location = new Point(327, 19);
          this.txtB.MaxLength = 3;
          this.txtB.Name = "txtB";
          this.txtB.Size = new Size(39, 20);
          this.txtB.TabIndex = 0;
          this.txtB.TabStop = true;
          this.txtB.Tag = "HTML";
            //texte grenn
          this.txtG.Font = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
          this.txtG.Location = new Point(74, 19);
          this.txtG.MaxLength = 3;
          this.txtG.Name = "txtG";
          this.txtG.Size = new Size(36, 20);
          this.txtG.TabIndex = 3;
          this.txtG.TabStop = true;
          this.txtG.Tag = "HTML";
            //couleurs
          this.grpRGB.BackColor = Color.WhiteSmoke;
          this.layout.SetColumnSpan(this.grpRGB, 1);
          this.grpRGB.Controls.Add(this.groupBox3);
          this.grpRGB.Controls.Add(this.label1);
          this.grpRGB.Controls.Add(this.label10);
          this.grpRGB.Controls.Add(this.label5);
          this.grpRGB.Controls.Add(this.label6);
          this.grpRGB.Controls.Add(this.label7);
          this.grpRGB.Controls.Add(this.txtH);
          this.grpRGB.Controls.Add(this.txtS);
          this.grpRGB.Controls.Add(this.txtV);
          this.grpRGB.Controls.Add(this.label9);
          this.grpRGB.Controls.Add(this.txtB);
          this.grpRGB.Controls.Add(this.txtG);
          this.grpRGB.Controls.Add(this.label3);
          this.grpRGB.Controls.Add(this.label4);
          this.grpRGB.Controls.Add(this.label2);
          this.grpRGB.Dock = DockStyle.Fill;
          this.grpRGB.FlatStyle = FlatStyle.Popup;
          this.grpRGB.Font = new Font("Microsoft Sans Serif", 9.75f);
          this.grpRGB.Location = new Point(6, 21);
          this.grpRGB.Margin = new Padding(6);
          this.grpRGB.Name = "grpRGB";
          this.grpRGB.Padding = new Padding(8);
          this.grpRGB.Size = new Size(422, 107);
          this.grpRGB.TabIndex = 16;
          this.grpRGB.TabStop = false;
          this.grpRGB.Text = "Режим RGB:";
          this.label10.AutoSize = true;
          this.label10.BackColor = Color.Transparent;
          this.label10.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
          this.label10.Location = new Point(31, 21);
          this.label10.Name = "label10";
          this.label10.Size = new Size(37, 16);
          this.label10.TabIndex = 2;
          this.label10.Text = "Blue:";
          this.groupBox3.Controls.Add(this.txtHTML);
          this.groupBox3.Controls.Add(this.txtHex);
          this.groupBox3.Location = new Point(193, 19);
          this.groupBox3.Name = "groupBox3";
          this.groupBox3.Size = new Size(220, 45);
          this.groupBox3.TabIndex = 15;
          this.groupBox3.TabStop = false;
          this.groupBox3.Text = "HEX";
            //html
          this.txtHTML.BackColor = Color.White;
          this.txtHTML.Font = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
          this.txtHTML.Location = new Point(6, 15);
          this.txtHTML.Name = "txtHTML";
          this.txtHTML.ReadOnly = true;
          this.txtHTML.Size = new Size(127, 20);
          this.txtHTML.TabIndex = 13;
          this.txtHTML.TabStop = false;
          this.txtHTML.TextAlign = HorizontalAlignment.Center;
          this.label1.BackColor = Color.Transparent;
          this.label1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
          this.label1.Location = new Point(12, 44);
          this.label1.Name = "label1";
          this.label1.Size = new Size(237, 5);
          this.label1.TabIndex = 14;
          this.label5.AutoSize = true;
          this.label5.BackColor = Color.Transparent;
          this.label5.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
          this.label5.Location = new Point(141, 52);
          this.label5.Name = "label5";
          this.label5.Size = new Size(19, 16);
          this.label5.TabIndex = 4;
          this.label5.Text = "S:";
          this.label5.TextAlign = ContentAlignment.TopRight;
          this.label6.AutoSize = true;
          this.label6.BackColor = Color.Transparent;
          this.label6.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
          this.label6.Location = new Point(147, 78);
          this.label6.Name = "label6";
          this.label6.Size = new Size(13, 16);
          this.label6.TabIndex = 8;
          this.label6.Text = "V:";
          this.label6.TextAlign = ContentAlignment.TopRight;
          this.label7.AutoSize = true;
          this.label7.BackColor = Color.Transparent;
          this.label7.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
          this.label7.Location = new Point(127, 52);
          this.label7.Name = "label7";
          this.label7.Size = new Size(30, 16);
          this.label7.TabIndex = 12;
          this.label7.Text = "Hue:";
          this.label7.TextAlign = ContentAlignment.TopRight;
            //hue
          this.txtH.Font = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
          this.txtH.Location = new Point(163, 50);
          this.txtH.MaxLength = 3;
          this.txtH.Name = "txtH";
          this.txtH.Size = new Size(33, 20);
          this.txtH.TabIndex = 5;
          this.txtH.TabStop = true;
          this.txtH.TextChanged += new EventHandler(this.tbHue_TextChanged);
            //saturation
          this.txtS.Font = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
          this.txtS.Location = new Point(163, 50);
          this.txtS.MaxLength = 3;
          this.txtS.Name = "txtS";
          this.txtS.Size = new Size(33, 20);
          this.txtS.TabIndex = 5;
          this.txtS.TabStop = true;
          this.txtS.TextChanged += new EventHandler(this.tbHue_TextChanged);
            //lumiere
          this.txtV.Font = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
          this.txtV.Location = new Point(163, 50);
          this.txtV.MaxLength = 3;
          this.txtV.Name = "txtV";
          this.txtV.Size = new Size(33, 20);
          this.txtV.TabIndex = 5;
          this.txtV.TabStop = true;
          this.txtV.TextChanged += new EventHandler(this.tbHue_TextChanged);
          this.label9.AutoSize = true;
          this.label9.BackColor = Color.Transparent;
          this.label9.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
          this.label9.Location = new Point(27, 21);
          this.label9.Name = "label9";
          this.label9.Size = new Size(41, 16);
          this.label9.TabIndex = 2;
          this.label9.Text = "Green:";

          this.vybor.BackColor = Color.Black;
          this.vybor.BorderStyle = BorderStyle.FixedSingle;
          this.vybor.Cursor = Cursors.NoMove2D;
          this.vybor.Location = new Point(3, 454);
          this.vybor.Margin = new Padding(3, 3, 3, 6);
          this.vybor.Name = "vybor";
          this.vybor.Size = new Size(428, 20);
          this.vybor.TabIndex = 17;
          this.vybor.Tag = "XY";

          this.AutoScaleDimensions = new SizeF(6f, 13f);
          this.AutoScaleMode = AutoScaleMode.Font;
          this.ClientSize = new Size(434, 480);
          this.Controls.Add(this.layout);
          this.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
          this.FormBorderStyle = FormBorderStyle.FixedSingle;
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "ColorPickerForm";
          this.StartPosition = FormStartPosition.CenterScreen;
          this.Text = "Цвет";
          this.Load += new EventHandler(this.ColorPickerForm_Load);
          this.layout.ResumeLayout(false);
          this.grpRGB.ResumeLayout(false);
          this.grpRGB.PerformLayout();
          this.groupBox3.ResumeLayout(false);
          this.groupBox3.PerformLayout();
          this.ResumeLayout(false);
        }
    }
}
