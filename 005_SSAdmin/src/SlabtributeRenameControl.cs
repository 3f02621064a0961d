/*
 * A caption beside a text box for one rename entry; LabelText only writes the caption, and Value
 * reads or writes the box directly, so nothing is stored outside the two controls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SSAdmin
{
    public class SlabtributeRenameControl : UserControl
    {
        private IContainer components;
        private Label label1;
        private TextBox textBox1;

        public SlabtributeRenameControl()
        {
            InitializeComponent();
        }

        public string LabelText
        {
            set
            {
                label1.Text = value;
            }
        }

        /// <summary>
        /// Reads the live text box, so it reflects edits up to the moment it is read.
        /// </summary>
        public string Value
        {
            get
            {
                return textBox1.Text;
            }
            set
            {
                textBox1.Text = value;
            }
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
            label1 = new Label();
            textBox1 = new TextBox();
            SuspendLayout();
            // 
            // label1
            //
            label1.Location = new Point(0, 0); // Set location of the control
            label1.Name = "label1";
            label1.Size = new Size(73, 16); // Set size using Size structure
            label1.TabIndex = 0;
            // 
            // textBox1
            //
            textBox1.Location = new Point(79, 0); // Set location of the control
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(258, 23); // Set size using Size structure
            textBox1.TabIndex = 1;
            // 
            // SlabtributeRenameControl
            //
            AutoScaleDimensions = new SizeF(7F, 15F); // Set AutoScaleDimensions using SizeF structure
            Controls.Add(textBox1);
            Controls.Add(label1);
            Name = "SlabtributeRenameControl";
            Size = new Size(338, 24); // Set Size using Size structure
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
