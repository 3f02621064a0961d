/*
 * An About box whose controls are all created and added to the form in InitializeComponent, which
 * the constructor calls. Its only behaviour is the email link: clicking it opens a mailto: address
 * built from the current text of txtEmail. Dispose releases the components container when there is
 * one.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace GarteLio
{
    public class About : Form
    {
        private IContainer components;

        private Panel pnlHeader;

        private PictureBox picLogo;

        private SplitContainer splitContainer;

        private TextBox txtProductInfo;

        private Label lblProductInfo;

        private LinkLabel lnkWebsite;

        private Label lblEmail;

        private TextBox txtEmail;

        private LinkLabel lnkEmail;

        private RichTextBox rtbDetails;

        public About()
        {
            InitializeComponent();
        }

        private void lnkEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start passes the mailto: URI to the shell, which opens whatever mail handler
            // is registered.
            Process.Start("mailto:" + txtEmail.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlHeader = new Panel();
            this.picLogo = new PictureBox();
            this.splitContainer = new SplitContainer();
            this.txtProductInfo = new TextBox();
            this.lblProductInfo = new Label();
            this.lnkWebsite = new LinkLabel();
            this.lblEmail = new Label();
            this.txtEmail = new TextBox();
            this.lnkEmail = new LinkLabel();
            this.rtbDetails = new RichTextBox();
            base.SuspendLayout();
            this.lnkEmail.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkEmail_LinkClicked);
            base.Controls.Add(this.pnlHeader);
            base.Controls.Add(this.picLogo);
            base.Controls.Add(this.splitContainer);
            base.Controls.Add(this.txtProductInfo);
            base.Controls.Add(this.lblProductInfo);
            base.Controls.Add(this.lnkWebsite);
            base.Controls.Add(this.lblEmail);
            base.Controls.Add(this.txtEmail);
            base.Controls.Add(this.lnkEmail);
            base.Controls.Add(this.rtbDetails);
            base.Name = "About";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
