using System;
using System.ComponentModel;
using ClasslibCPP;
using FenreLor;
using RenveNex;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace TelneVex
{
	/// <summary>
	/// Settings panel for counter offsets, built from grouped radio buttons, check boxes, unit text
	/// boxes and preview pictures; every child control is a field that InitializeComponent creates.
	/// </summary>
	public class CounterOffset : UserControl
	{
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

		/// <summary>
		/// TextBoxUnits fields sit beside plain TextBox fields; the two kinds are separate controls
		/// and each needs its own wiring.
		/// </summary>
		private TextBoxUnits textBoxUnits1;

		private TextBox textBox2;

		private TextBoxUnits textBoxUnits2;

		private TextBoxUnits textBoxUnits3;

		private TextBox textBox3;

		/// <summary>
		/// One ToolTip component serves the whole panel, so it belongs to the components container
		/// and is released with it.
		/// </summary>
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

		/// <summary>
		/// The constructor body is empty, so no controls are built or handlers wired when the panel
		/// is created.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CounterOffset()
		{
		}

		/// <summary>
		/// OnControlEvent1 through OnControlEvent6 take the standard (object, EventArgs) signature
		/// so any control event can be bound to them; their bodies are empty, so a bound event
		/// changes nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnControlEvent1(object sender, EventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnControlEvent2(object sender, EventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnControlEvent3(object sender, EventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnControlEvent4(object sender, EventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnControlEvent5(object sender, EventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnControlEvent6(object sender, EventArgs e)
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
