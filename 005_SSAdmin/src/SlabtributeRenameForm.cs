/*
 * Dialog for confirming a sub-slabtribute choice name. The constructor looks the choice up among
 * the def's choices one level above it, and callers read NewChoiceValue after an OK result. Accept
 * and Enter close with OK, Escape with Cancel.
 */
using GarteLio.Slabtributes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SSAdmin
{
    public class SlabtributeRenameForm : Form
    {
        ServiceContracts.GallevanDBDataContext dataContext;
        GarteLio.SlabtributeChoice newChoice;
        int fixedWidth;

        private IContainer components;
        private Button btnAccept;
        private Panel panel1;
        private Panel panel2;

        public SlabtributeRenameForm(ServiceContracts.GallevanDBDataContext db, SlabtributeDef def, GarteLio.SlabtributeChoice newChoice)
        {
            InitializeComponent();

            dataContext = db;
            this.newChoice = newChoice;

            {
                // Queries through the data context at newChoice.ChoiceLevel - 1 and matches the
                // first choice by Name; when none matches, nothing is changed.
                var parentChoices = def.GetChoicesFrom(dataContext, newChoice.ChoiceLevel - 1);
                var thisChoice = parentChoices.FirstOrDefault(q => q.Name == newChoice.Name);

                if (thisChoice != null)
                {
                    thisChoice.Name = newChoice.Name;
                }

                Text = "Sub-Slabtribute State Rename";
            }
        }

        /// <summary>
        /// Returns the Name of the choice object passed to the constructor.
        /// </summary>
        public string NewChoiceValue
        {
            get
            {
                return newChoice.Name;
            }
        }

        /// <summary>
        /// Returning true marks the key as handled, so Enter confirms and Escape cancels even while
        /// another control has focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }
            else if (keyData == Keys.Enter)
            {
                DialogResult = DialogResult.OK;
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Gives the same result as pressing Enter.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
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
            btnAccept = new Button();
            panel1 = new Panel();
            panel2 = new Panel();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // btnAccept
            //
            btnAccept.Dock = DockStyle.Right;
            btnAccept.Name = "btnAccept";
            btnAccept.Size = new Size(75, 30); // Set size using Size structure
            btnAccept.TabIndex = 0;
            btnAccept.Text = "Accept";
            btnAccept.UseVisualStyleBackColor = true;
            btnAccept.Click += btnAccept_Click;
            // 
            // panel1
            //
            panel1.AutoScroll = true;
            panel1.Dock = DockStyle.Fill; // Set docking to fill the parent control
            panel1.Name = "panel1";
            panel1.TabIndex = 1;
            // 
            // panel2
            //
            panel2.Controls.Add(btnAccept);
            panel2.Dock = DockStyle.Bottom;
            panel2.Name = "panel2";
            panel2.Size = new Size(364, 30); // Set size using Size structure
            panel2.TabIndex = 2;
            // 
            // SlabtributeRenameForm
            //
            ClientSize = new Size(364, 161); // Set the size of the form using Size structure
            Controls.Add(panel1);
            Controls.Add(panel2);
            Name = "SlabtributeRenameForm";
            StartPosition = FormStartPosition.CenterParent;
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
