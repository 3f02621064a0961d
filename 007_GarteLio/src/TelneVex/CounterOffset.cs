/*
 * A Windows Forms panel of offset settings in four groups, built entirely in code by
 * InitializeComponent. Radio buttons and check boxes enable or hide their own distance boxes and
 * pictures through OnControlEvent1 to OnControlEvent3, which the constructor also calls once so
 * the starting state matches the defaults. One button copies the chosen first-group distance to
 * the other two, another resets the choices and texts, and a change to a first-group distance is
 * mirrored into its read-only text box. The handlers change only the state of the panel's own
 * controls.
 */
using System;
using System.ComponentModel;
using ClasslibCPP;
using FenreLor;
using RenveNex;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace TelneVex
{
	public class CounterOffset : UserControl
	{
		/// <summary>
		/// Owns toolTip1. Dispose releases it when the control is disposed.
		/// </summary>
		private IContainer components;

		private TableLayoutPanel tableLayoutPanel1;

		private Button button1;

		private GroupBox groupBox1;

		private GroupBox groupBox2;

		private GroupBox gboxActions;

		private RadioButton radioButton1;

		private RadioButton radioButton2;

		private RadioButton radioButton3;

		private TextBox textBox1;

		private PictureBox pictureBox1;

		private PictureBox pictureBox2;

		private PictureBox pictureBox3;

		private RadioButton radioButton4;

		private RadioButton radioButton5;

		private RadioButton radioButton6;

		private Button button2;

		private Label label1;

		private Label label2;

		private Label label3;

		private TextBoxUnits textBoxUnits1;

		private TextBox textBox2;

		private TextBoxUnits textBoxUnits2;

		private TextBoxUnits textBoxUnits3;

		private TextBox textBox3;

		private ToolTip toolTip1;

		private Label label4;

		private Label label5;

		private Label label6;

		private TextBox textBox4;

		private TextBox textBox5;

		private TextBox textBox6;

		private TextBoxUnits textBoxUnits4;

		private TextBoxUnits textBoxUnits5;

		private TextBoxUnits textBoxUnits6;

		private GroupBox groupBox3;

		private PictureBox pictureBox4;

		private PictureBox pictureBox5;

		private CheckBox checkBox1;

		private TextBoxUnits textBoxUnits7;

		private TextBoxUnits textBoxUnits8;

		private Panel panel1;

		private Panel panel2;

		private PictureBox pictureBox6;

		private TextBoxUnits textBoxUnits9;

		private TextBoxUnits textBoxUnits10;

		private PictureBox pictureBox7;

		private CheckBox checkBox2;

		private CheckBox checkBox3;

		private CheckBox checkBox4;

		private TextBoxUnits textBoxUnits11;

		private PictureBox pictureBox8;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CounterOffset()
		{
			InitializeComponent();
			// The handlers run only on changes, so these calls apply the starting Checked values.
			// radioButton1 and radioButton4 start checked, so only their distances are enabled and
			// only pictureBox1 shows, and every edge check box starts off.
			OnControlEvent1(this, EventArgs.Empty);
			OnControlEvent2(this, EventArgs.Empty);
			OnControlEvent3(this, EventArgs.Empty);
		}

		/// <summary>
		/// OnControlEvent1 through OnControlEvent6 take the standard (object, EventArgs) signature
		/// so any control event can be bound to them.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnControlEvent1(object sender, EventArgs e)
		{
			// The first group's choice: only the chosen offset shows its picture and takes a distance.
			RadioButton[] choices = { radioButton1, radioButton2, radioButton3 };
			PictureBox[] pictures = { pictureBox1, pictureBox2, pictureBox3 };
			TextBoxUnits[] distances = { textBoxUnits1, textBoxUnits2, textBoxUnits3 };
			// Each CheckedChanged from any of the three buttons reruns the whole loop, so the
			// result follows whichever button is checked, even when the event comes from the
			// button being unchecked.
			for (int i = 0; i < choices.Length; i++)
			{
				pictures[i].Visible = choices[i].Checked;
				distances[i].Enabled = choices[i].Checked;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnControlEvent2(object sender, EventArgs e)
		{
			// The second group's choice enables its own distance and text.
			RadioButton[] choices = { radioButton4, radioButton5, radioButton6 };
			TextBoxUnits[] distances = { textBoxUnits4, textBoxUnits5, textBoxUnits6 };
			TextBox[] texts = { textBox4, textBox5, textBox6 };
			for (int i = 0; i < choices.Length; i++)
			{
				distances[i].Enabled = choices[i].Checked;
				texts[i].Enabled = choices[i].Checked;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnControlEvent3(object sender, EventArgs e)
		{
			// Each check box of the third group switches its distances and picture on.
			textBoxUnits7.Enabled = textBoxUnits8.Enabled = pictureBox4.Visible = checkBox1.Checked;
			textBoxUnits9.Enabled = textBoxUnits10.Enabled = pictureBox5.Visible = checkBox2.Checked;
			textBoxUnits11.Enabled = pictureBox6.Visible = checkBox3.Checked;
			panel2.Enabled = pictureBox7.Visible = pictureBox8.Visible = checkBox4.Checked;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnControlEvent4(object sender, EventArgs e)
		{
			// The first group's chosen distance goes to the other two.
			TextBoxUnits chosen = radioButton2.Checked ? textBoxUnits2 : radioButton3.Checked ? textBoxUnits3 : textBoxUnits1;
			foreach (TextBoxUnits distance in new[] { textBoxUnits1, textBoxUnits2, textBoxUnits3 })
				if (distance != chosen)
					distance.Value = chosen.Value;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnControlEvent5(object sender, EventArgs e)
		{
			// Back to the first choice of each group, nothing checked, no text.
			radioButton1.Checked = true;
			radioButton4.Checked = true;
			foreach (CheckBox check in new[] { checkBox1, checkBox2, checkBox3, checkBox4 })
				check.Checked = false;
			foreach (TextBox text in new[] { textBox1, textBox2, textBox3, textBox4, textBox5, textBox6 })
				text.Clear();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnControlEvent6(object sender, EventArgs e)
		{
			// A distance typed in the first group is shown beside it as plain text.
			TextBoxUnits[] distances = { textBoxUnits1, textBoxUnits2, textBoxUnits3 };
			TextBox[] texts = { textBox1, textBox2, textBox3 };
			// The sender tells which distance changed. A sender outside the first group gives -1,
			// and nothing is written.
			int index = Array.IndexOf(distances, sender);
			if (index >= 0)
				texts[index].Text = distances[index].Text;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// Only the container's components are disposed here. The child controls are disposed
			// by base.Dispose as members of Controls.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a 2 by 2 table with Offset and Reference on top and Edges and Actions below, each
		/// group holding a flow panel. Each radio group sits in its own flow panel, which is what
		/// makes its buttons exclusive. pictureBox8 is placed to the right of pictureBox7 by hand
		/// because panel2 is a plain Panel with no flow layout.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			components = new Container();
			toolTip1 = new ToolTip(components);
			tableLayoutPanel1 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
			groupBox1 = new GroupBox { Text = "Offset", Dock = DockStyle.Fill };
			groupBox2 = new GroupBox { Text = "Reference", Dock = DockStyle.Fill };
			groupBox3 = new GroupBox { Text = "Edges", Dock = DockStyle.Fill };
			gboxActions = new GroupBox { Text = "Actions", Dock = DockStyle.Fill };
			radioButton1 = new RadioButton { Name = "radioButton1", Text = "Front", Checked = true, AutoSize = true };
			radioButton2 = new RadioButton { Name = "radioButton2", Text = "Back", AutoSize = true };
			radioButton3 = new RadioButton { Name = "radioButton3", Text = "Both", AutoSize = true };
			radioButton4 = new RadioButton { Name = "radioButton4", Text = "Edge", Checked = true, AutoSize = true };
			radioButton5 = new RadioButton { Name = "radioButton5", Text = "Corner", AutoSize = true };
			radioButton6 = new RadioButton { Name = "radioButton6", Text = "Center", AutoSize = true };
			checkBox1 = new CheckBox { Name = "checkBox1", Text = "Left", AutoSize = true };
			checkBox2 = new CheckBox { Name = "checkBox2", Text = "Right", AutoSize = true };
			checkBox3 = new CheckBox { Name = "checkBox3", Text = "Top", AutoSize = true };
			checkBox4 = new CheckBox { Name = "checkBox4", Text = "Bottom", AutoSize = true };
			button1 = new Button { Name = "button1", Text = "Same for all", AutoSize = true };
			button2 = new Button { Name = "button2", Text = "Reset", AutoSize = true };
			label1 = new Label { Text = "Front", AutoSize = true };
			label2 = new Label { Text = "Back", AutoSize = true };
			label3 = new Label { Text = "Both", AutoSize = true };
			label4 = new Label { Text = "Edge", AutoSize = true };
			label5 = new Label { Text = "Corner", AutoSize = true };
			label6 = new Label { Text = "Center", AutoSize = true };
			panel1 = new Panel { AutoSize = true };
			panel2 = new Panel { AutoSize = true };
			textBox1 = new TextBox { Name = "textBox1", ReadOnly = true };
			textBox2 = new TextBox { Name = "textBox2", ReadOnly = true };
			textBox3 = new TextBox { Name = "textBox3", ReadOnly = true };
			textBox4 = new TextBox { Name = "textBox4" };
			textBox5 = new TextBox { Name = "textBox5" };
			textBox6 = new TextBox { Name = "textBox6" };
			textBoxUnits1 = new TextBoxUnits { Name = "textBoxUnits1" };
			textBoxUnits2 = new TextBoxUnits { Name = "textBoxUnits2" };
			textBoxUnits3 = new TextBoxUnits { Name = "textBoxUnits3" };
			textBoxUnits4 = new TextBoxUnits { Name = "textBoxUnits4" };
			textBoxUnits5 = new TextBoxUnits { Name = "textBoxUnits5" };
			textBoxUnits6 = new TextBoxUnits { Name = "textBoxUnits6" };
			textBoxUnits7 = new TextBoxUnits { Name = "textBoxUnits7" };
			textBoxUnits8 = new TextBoxUnits { Name = "textBoxUnits8" };
			textBoxUnits9 = new TextBoxUnits { Name = "textBoxUnits9" };
			textBoxUnits10 = new TextBoxUnits { Name = "textBoxUnits10" };
			textBoxUnits11 = new TextBoxUnits { Name = "textBoxUnits11" };
			pictureBox1 = new PictureBox { Name = "pictureBox1", SizeMode = PictureBoxSizeMode.Zoom, Size = new System.Drawing.Size(48, 48) };
			pictureBox2 = new PictureBox { Name = "pictureBox2", SizeMode = PictureBoxSizeMode.Zoom, Size = new System.Drawing.Size(48, 48) };
			pictureBox3 = new PictureBox { Name = "pictureBox3", SizeMode = PictureBoxSizeMode.Zoom, Size = new System.Drawing.Size(48, 48) };
			pictureBox4 = new PictureBox { Name = "pictureBox4", SizeMode = PictureBoxSizeMode.Zoom, Size = new System.Drawing.Size(32, 32) };
			pictureBox5 = new PictureBox { Name = "pictureBox5", SizeMode = PictureBoxSizeMode.Zoom, Size = new System.Drawing.Size(32, 32) };
			pictureBox6 = new PictureBox { Name = "pictureBox6", SizeMode = PictureBoxSizeMode.Zoom, Size = new System.Drawing.Size(32, 32) };
			pictureBox7 = new PictureBox { Name = "pictureBox7", SizeMode = PictureBoxSizeMode.Zoom, Size = new System.Drawing.Size(32, 32) };
			pictureBox8 = new PictureBox { Name = "pictureBox8", SizeMode = PictureBoxSizeMode.Zoom, Size = new System.Drawing.Size(32, 32) };

			foreach (RadioButton choice in new[] { radioButton1, radioButton2, radioButton3 })
				choice.CheckedChanged += OnControlEvent1;
			foreach (RadioButton choice in new[] { radioButton4, radioButton5, radioButton6 })
				choice.CheckedChanged += OnControlEvent2;
			foreach (CheckBox check in new[] { checkBox1, checkBox2, checkBox3, checkBox4 })
				check.CheckedChanged += OnControlEvent3;
			button1.Click += OnControlEvent4;
			button2.Click += OnControlEvent5;
			foreach (TextBoxUnits distance in new[] { textBoxUnits1, textBoxUnits2, textBoxUnits3 })
				distance.ValueChanged += OnControlEvent6;
			toolTip1.SetToolTip(button1, "The chosen offset for all three");

			FlowLayoutPanel offsets = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
			offsets.Controls.AddRange(new Control[] { radioButton1, label1, textBoxUnits1, textBox1, pictureBox1, radioButton2, label2, textBoxUnits2, textBox2, pictureBox2, radioButton3, label3, textBoxUnits3, textBox3, pictureBox3 });
			groupBox1.Controls.Add(offsets);
			FlowLayoutPanel references = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
			references.Controls.AddRange(new Control[] { radioButton4, label4, textBoxUnits4, textBox4, radioButton5, label5, textBoxUnits5, textBox5, radioButton6, label6, textBoxUnits6, textBox6 });
			groupBox2.Controls.Add(references);
			FlowLayoutPanel edges = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
			panel1.Controls.Add(checkBox4);
			panel2.Controls.AddRange(new Control[] { pictureBox7, pictureBox8 });
			pictureBox8.Left = pictureBox7.Right;
			edges.Controls.AddRange(new Control[] { checkBox1, textBoxUnits7, textBoxUnits8, pictureBox4, checkBox2, textBoxUnits9, textBoxUnits10, pictureBox5, checkBox3, textBoxUnits11, pictureBox6, panel1, panel2 });
			groupBox3.Controls.Add(edges);
			FlowLayoutPanel actions = new FlowLayoutPanel { Dock = DockStyle.Fill };
			actions.Controls.AddRange(new Control[] { button1, button2 });
			gboxActions.Controls.Add(actions);
			tableLayoutPanel1.Controls.Add(groupBox1, 0, 0);
			tableLayoutPanel1.Controls.Add(groupBox2, 1, 0);
			tableLayoutPanel1.Controls.Add(groupBox3, 0, 1);
			tableLayoutPanel1.Controls.Add(gboxActions, 1, 1);
			Controls.Add(tableLayoutPanel1);
			Size = new System.Drawing.Size(520, 560);
		}
	}
}
