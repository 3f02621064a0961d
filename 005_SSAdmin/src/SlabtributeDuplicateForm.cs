/*
 * Modal three-way prompt (Merge, Rename or No) that shows a caller's message and reports the
 * pressed button through SelectedOption and DialogResult; the string constructor wraps long
 * messages before display.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SSAdmin
{
    public class SlabtributeDuplicateForm : Form
    {
        private IContainer components;
        private Button btnNo;
        private Button btnYes;
        private Button btnRename;
        private Label label1;

        public SlabtributeDuplicateForm(string choiceText)
        {
            InitializeComponent();

            {
                var frc = choiceText;

                // Treats label1.MaximumSize.Width (180) as a character count: from index 180 it
                // steps back to the nearest space, inserts a line break before it, then jumps 180
                // ahead and scans back again, with i capping the steps at 180; for example, 200
                // characters with a space at 175 break there, and the next position, 354, is past
                // the end.
                if (frc.Length > label1.MaximumSize.Width)
                {
                    var currentLetter = label1.MaximumSize.Width;

                    for (int i = label1.MaximumSize.Width; i > 0 && currentLetter < frc.Length; i--)
                    {
                        var checkChar = frc[currentLetter];

                        if (checkChar == ' ')
                        {
                            frc = frc.Insert(currentLetter, Environment.NewLine);
                            currentLetter += label1.MaximumSize.Width;
                        }

                        currentLetter--;
                    }

                    label1.AutoSize = true;
                    MinimumSize = new Size(label1.Size.Width + 50, MinimumSize.Height);
                    label1.AutoSize = false;
                }

                label1.Text = frc;
            }
        }

        /// <summary>
        /// Stays None if the window is closed without pressing a button.
        /// </summary>
        public Option SelectedOption { get; private set; } = Option.None;

        public SlabtributeDuplicateForm()
        {
            InitializeComponent();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            SelectedOption = Option.Cancel;

            DialogResult = DialogResult.Cancel;

            Close();
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            SelectedOption = Option.Merge;

            DialogResult = DialogResult.OK;

            Close();
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            SelectedOption = Option.Rename;

            DialogResult = DialogResult.Yes;

            Close();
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
            btnNo = new Button();
            btnYes = new Button();
            btnRename = new Button();
            label1 = new Label();
            SuspendLayout();
            // 
            // btnNo
            //
            btnNo.Location = new Point(65, 48); // Set location of the control
            btnNo.Name = "btnNo";
            btnNo.ForeColor = SlabTheme.Red; // Set foreground color
            btnNo.Size = new Size(45, 21); // Set size using Size structure
            btnNo.TabIndex = 0;
            btnNo.Text = "No";
            btnNo.UseVisualStyleBackColor = true;
            btnNo.Click += btnNo_Click;
            // 
            // btnYes
            //
            btnYes.Location = new Point(5, 48); // Set location of the control
            btnYes.Name = "btnYes";
            btnYes.ForeColor = SlabTheme.Red; // Set foreground color
            btnYes.Size = new Size(54, 21); // Set size using Size structure
            btnYes.TabIndex = 0;
            btnYes.Text = "Merge";
            btnYes.UseVisualStyleBackColor = true;
            btnYes.Click += btnYes_Click;
            // 
            // btnRename
            //
            btnRename.Location = new Point(130, 48); // Set location of the control
            btnRename.Name = "btnRename";
            btnRename.ForeColor = SlabTheme.Red; // Set foreground color
            btnRename.Size = new Size(75, 21); // Set size using Size structure
            btnRename.TabIndex = 3;
            btnRename.Text = "Rename";
            btnRename.UseVisualStyleBackColor = true;
            btnRename.Click += btnRename_Click;
            // 
            // label1
            //
            label1.Location = new Point(12, 9); // Set location of the control
            label1.MaximumSize = new Size(180, 0); // Set MaximumSize using Size structure
            label1.Name = "label1";
            label1.Size = new Size(190, 34); // Set size using Size structure
            label1.TabIndex = 4;
            // 
            // SlabtributeDuplicateForm
            //
            BackColor = SlabTheme.DarkGray;
            ClientSize = new Size(214, 78); // Set the size of the form using Size structure
            Controls.Add(label1);
            Controls.Add(btnRename);
            Controls.Add(btnYes);
            Controls.Add(btnNo);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SlabtributeDuplicateForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Slabtribute already exists";
            ResumeLayout(false);
        }

        /// <summary>
        /// Merge goes with DialogResult.OK, Rename with Yes and Cancel with the No button's Cancel.
        /// </summary>
        public enum Option
        {
            Merge = 0,
            Rename = 1,
            Cancel = 2,
            None = 3,
        }
    }
}
