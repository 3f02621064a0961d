/*
 * Holds the licence manager object given to its constructor and builds a fixed-size registration
 * dialog entirely in code. The dialog has a header panel docked to the top, a button panel docked
 * to the bottom, and a two-column table of group boxes filling the space between them. The tooltip
 * and timer belong to the components container, so the form's Dispose releases them.
 */
using System.Threading;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace Gallevan
{
    /// <summary>
    /// Form that takes the GarteLio.GallevanL object passed to its constructor.
    /// </summary>
    public class Registration : System.Windows.Forms.Form
    {
        /// <summary>
        /// Callers can read this flag, but only this class can set it; it starts false.
        /// </summary>
        public bool LoadedLocalLicenses { get; private set; } = false;

        /// <summary>
        /// Reference supplied by the constructor; the form keeps it rather than creating its own.
        /// </summary>
        GarteLio.GallevanL hasp;
        bool registrationComplete;
        /// <summary>
        /// Owns the tooltip and timer, because both are constructed with it; disposing it releases
        /// them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// button3 carries DialogResult.Cancel and is the form's CancelButton, so pressing Escape
        /// or clicking it closes the dialog with Cancel.
        /// </summary>
        private System.Windows.Forms.Button button3;
        /// <summary>
        /// Keeps the licence manager it is given and builds the form's controls;
        /// registrationComplete starts false.
        /// </summary>
        public Registration(GarteLio.GallevanL hasp)
        {
            this.hasp = hasp;
            // The fill table is added to Controls before the two docked panels, so the panels take
            // the top and bottom edges first and the table gets what remains.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose (disposing true), not from a
            // finalizer; base.Dispose then handles the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer half: a header, the two groups side by side and the buttons below. No
        /// resources exist for the form, so each control shows its own name.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();

            Place(this.label1, "label1", 12, 10, 420);
            this.label1.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
            Place(this.label8, "label8", 12, 36, 420);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Height = 60;
            this.panel1.Name = "panel1";

            Place(this.label2, "label2", 8, 22, 190);
            Place(this.label3, "label3", 8, 50, 190);
            this.textBox1.Location = new System.Drawing.Point(8, 72);
            this.textBox1.Name = "textBox1";
            this.textBox1.Width = 190;
            Place(this.label4, "label4", 8, 104, 190);
            Place(this.label5, "label5", 8, 128, 190);
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] { this.label2, this.label3, this.textBox1, this.label4, this.label5 });
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "groupBox1";

            Place(this.label6, "label6", 8, 22, 190);
            Place(this.label7, "label7", 8, 50, 190);
            Place(this.label9, "label9", 8, 78, 190);
            Place(this.label10, "label10", 8, 106, 190);
            this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] { this.label6, this.label7, this.label9, this.label10 });
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Text = "groupBox2";

            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";

            this.button1.Location = new System.Drawing.Point(176, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(84, 26);
            this.button1.Text = "button1";
            this.button2.Location = new System.Drawing.Point(266, 8);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(84, 26);
            this.button2.Text = "button2";
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.Location = new System.Drawing.Point(356, 8);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(84, 26);
            this.button3.Text = "button3";
            this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] { this.button1, this.button2, this.button3 });
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Height = 42;
            this.panel2.Name = "panel2";

            this.toolTip1.SetToolTip(this.textBox1, "textBox1");

            this.CancelButton = this.button3;
            this.ClientSize = new System.Drawing.Size(450, 280);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Registration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Registration";
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Example: Place(label2, "label2", 8, 22, 190) gives a 190×20 label at (8, 22) whose text
        /// equals its name; every placed label has a fixed 20-pixel height.
        /// </summary>
        private static void Place(System.Windows.Forms.Label label, string name, int x, int y, int width)
        {
            label.Location = new System.Drawing.Point(x, y);
            label.Name = name;
            label.Size = new System.Drawing.Size(width, 20);
            label.Text = name;
        }
    }
}
