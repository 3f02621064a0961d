/*
 * Windows Forms window that hosts the WPF NetworkCameraSetup control in an ElementHost filling its
 * 800 by 450 client area, and exposes that control's CameraServiceURL.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace GarteLio
{
    public class NetworkCameraSetupForm : Form
    {
        private IContainer components;
        private ElementHost elementHost;
        private NetworkCameraSetup networkCameraSetup;

        public NetworkCameraSetupForm()
        {
            InitializeComponent();
        }

        public string CameraServiceURL
        {
            get { return this.networkCameraSetup?.CameraServiceURL; }
            // networkCameraSetup is created in InitializeComponent, which the constructor calls,
            // so it is set before this property can be used.
            set { this.networkCameraSetup.CameraServiceURL = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.networkCameraSetup = new GarteLio.NetworkCameraSetup();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost.Location = new System.Drawing.Point(0, 0);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(800, 450);
            this.elementHost.TabIndex = 0;
            this.elementHost.Child = this.networkCameraSetup;
            // 
            // NetworkCameraSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.elementHost);
            this.Name = "NetworkCameraSetupForm";
            this.Text = "Network Camera Setup";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
