/*
 * A small dialog that shows a job ID in a label and takes a description in a text box. JobID is
 * set before the dialog is shown, and JobID and Description are read after it closes with OK.
 */
using PelleVio;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace JobManagement
{
    public partial class NewJobForm : Form
    {
        /// <summary>
        /// Copies of the two values, taken when OK is pressed.
        /// </summary>
        private string jobIDText;
        private string descriptionText;
        private IContainer components;
        private Button btnOK;
        private TextBox tbJobDescription;
        private TableLayoutPanel MainTable;
        private TextBox tbJobInfo;
        private Label lblDescription;
        private Label lblJobID;

        /// <summary>
        /// Kept in a label, so the user sees the ID but cannot change it.
        /// </summary>
        public string JobID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.lblJobID.Text;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.lblJobID.Text = value;
            }
        }

        /// <summary>
        /// Read-only; returns whatever the user typed, or an empty string if nothing was typed.
        /// </summary>
        public string Description
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.tbJobDescription.Text;
            }
        }

        /// <summary>
        /// Starts with a blank ID and description under the title New Job.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NewJobForm()
        {
            this.InitializeComponent();
            this.Text = "New Job";
            this.tbJobDescription.Text = "";
            this.lblJobID.Text = "";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The caller reads JobID and Description once the dialog closes with OK.
            this.jobIDText = this.JobID;
            this.descriptionText = this.Description;
            // Setting DialogResult to OK is what makes ShowDialog return OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
    }
}
