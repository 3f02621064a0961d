/*
 * Fixed-size dialog that collects a username and a masked password. Login closes it with
 * DialogResult.OK, Enter presses Login through AcceptButton, and callers read or preset the fields
 * through Username and Password.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarteLio
{
    public class LoginForm : Form
    {
        private IContainer components;
        private Label      usernameLabel;
        private TextBox    txtUsername;
        private Label      passwordLabel;
        private TextBox    txtPassword;
        private Button     loginButton;

        /// <summary>
        /// These read and write the text boxes directly, so no separate copy of the values is kept.
        /// </summary>
        public string Username { get { return txtUsername.Text; } set { txtUsername.Text = value; } }
        public string Password { get { return txtPassword.Text; } set { txtPassword.Text = value; } }

        public LoginForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.usernameLabel = new Label();
            this.txtUsername   = new TextBox();
            this.passwordLabel = new Label();
            this.txtPassword   = new TextBox();
            this.loginButton   = new Button();
            this.SuspendLayout();
            //
            // usernameLabel
            //
            this.usernameLabel.AutoSize = true;
            this.usernameLabel.Location = new Point(12, 15);
            this.usernameLabel.Name = "usernameLabel";
            this.usernameLabel.Size = new Size(58, 13);
            this.usernameLabel.TabIndex = 0;
            this.usernameLabel.Text = "Username:";
            //
            // txtUsername
            //
            this.txtUsername.Location = new Point(80, 12);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new Size(192, 20);
            this.txtUsername.TabIndex = 1;
            //
            // passwordLabel
            //
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new Point(12, 41);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new Size(56, 13);
            this.passwordLabel.TabIndex = 2;
            this.passwordLabel.Text = "Password:";
            //
            // txtPassword
            //
            this.txtPassword.Location = new Point(80, 38);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(192, 20);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.UseSystemPasswordChar = true;
            //
            // loginButton
            //
            this.loginButton.DialogResult = DialogResult.OK;
            this.loginButton.Location = new Point(197, 64);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new Size(75, 23);
            this.loginButton.TabIndex = 4;
            this.loginButton.Text = "Login";
            this.loginButton.UseVisualStyleBackColor = true;
            //
            // LoginForm
            //
            this.AcceptButton = this.loginButton;
            this.ClientSize = new Size(284, 99);
            this.Controls.Add(this.usernameLabel);
            this.Controls.Add(this.txtUsername);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.loginButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
