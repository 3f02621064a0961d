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
        /// Starts false and can only be set from inside this class.
        /// </summary>
        public bool LoadedLocalLicenses { get; private set; } = false;

        GarteLio.GallevanL hasp;
        bool registrationComplete;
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
        private System.Windows.Forms.Button button3;
        /// <summary>
        /// The constructor body is empty, so the argument is not stored and hasp,
        /// registrationComplete and every control field keep their default values.
        /// </summary>
        public Registration(GarteLio.GallevanL hasp) { }
    }
}
