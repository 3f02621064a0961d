/*
 * Shows a DataTable read-only in a grid that fills the form below an empty 30-pixel top strip; the
 * table is bound once, in the constructor, after the controls are built.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SSAdmin
{
    public class SQLResultForm : Form
    {
        private IContainer components;
        private DataGridView dataGridView1;
        private Panel panel1;

        public SQLResultForm(DataTable table)
        {
            InitializeComponent();

            dataGridView1.DataSource = table;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            dataGridView1 = new DataGridView();
            panel1 = new Panel();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();
            // 
            // dataGridView1
            //
            dataGridView1.BackgroundColor = SlabTheme.White;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Dock = DockStyle.Fill; // Set docking to fill the parent control
            dataGridView1.GridColor = SlabTheme.White;
            dataGridView1.Location = new Point(0, 30); // Set location of the control
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.Size = new Size(784, 431); // Set size using Size structure
            dataGridView1.TabIndex = 0;
            // 
            // panel1
            //
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0); // Set location of the control
            panel1.Name = "panel1";
            panel1.Size = new Size(984, 30); // Set size using Size structure
            panel1.TabIndex = 1;
            // 
            // SQLResultForm
            //
            AutoScaleDimensions = new SizeF(8F, 20F); // Set AutoScaleDimensions using SizeF structure
            ClientSize = new Size(784, 461); // Set the size of the form using Size structure
            Controls.Add(dataGridView1);
            Controls.Add(panel1);
            Name = "SQLResultForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "SQL report results";
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            ResumeLayout(false);
        }
    }
}
