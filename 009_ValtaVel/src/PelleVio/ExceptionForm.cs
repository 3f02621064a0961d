using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace PelleVio
{
    /// <summary>
    /// Summary description for ExceptionForm.
    /// </summary>
    public class ExceptionForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Button buttonWriteToEmail;
        private System.Windows.Forms.TextBox textBoxCustomerDescription;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.TextBox textBoxTechnicalDetail;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonDimension;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// Getter always returns null and the setter stores nothing, so the static softwareVersion
        /// field is never written through this property.
        /// </summary>
        public static String SoftwareVersion
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Getter always returns null and the setter discards its value, so callers cannot rely on
        /// reading back a parent they assigned.
        /// </summary>
        public static Form DefaultParent
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Returns default(DialogResult), which is DialogResult.None, whatever exception is passed,
        /// including null.
        /// </summary>
        public static DialogResult Show ( Exception ex )
        {
            return default;
        }

        /// <summary>
        /// Public static field shared by every instance and thread; writes from one test are seen
        /// by all later callers until reset.
        /// </summary>
        public static DialogResult UnitTestForcedResult;

        /// <summary>
        /// Always null, independent of the exception or extra details passed to the constructor.
        /// </summary>
        public String Details => null;

        //----------
        public ExceptionForm ( Exception ex, string extraDetails = null )
        {
        }

        //----------
        public void DrawGroupBoxMessage ( PaintEventArgs e )
        {
        }
        //-------------
        //----------
        public void displayDetails ( bool showDetails )
        {
        }
        //----------
        public void displayCustomerDescription ()
        {
        }
        //----------
        public void changeCustomerDescriptionBackground ()
        {

        }
        //----------
        public bool emailErrorReport ( bool ignoreErrors = false )
        {
            // Reports success for every call, whatever the value of ignoreErrors.
            return true;
        }
        //----------
        private void flagReported ()
        {
        }
        //----------
        public void processKeyPress ( KeyPressEventArgs e )
        {
        }
        //-------------
        // Drag & drop form
        //-------------
        private bool isClicking ( Point a, Control b )
        {
            // Always true for any point and control, so callers branching on it always take the
            // clicking path.
            return true;
        }
        //-------------
        private bool isClickingBar ( Point a, string b )
        {
            // Always true regardless of the point or bar name given.
            return true;
        }
        //-------------
        public void Drag ( Point from, Point to )
        {
        }
        //-------------
        private void setPosition ( Point a, Point b )
        {

        }
        //-------------
        public void CaptureStartMousePosition ()
        {
        }
        //-------------
        public void InterperateMousePosition ( Point mouseLocation )
        {
        }
        //-------------
        private void handleDoubleClick ( Point a )
        {
        }
        //-------------
        private bool IsPointInRange ( int a, int b, int c )
        {
            // Always true for any three integers, so range checks built on it never reject a
            // value.
            return true;
        }
        //-------------
        public void CheckBorder ()
        {

        }
        //-------------
        private void setCursor ( Cursor a, int b, int c )
        {
        }
        //------------
        private Point dragStartPoint, formStartPoint;
        /// <summary>
        /// Drag state is kept per instance and only makes sense between a mouse down and the
        /// matching mouse up.
        /// </summary>
        private bool isDragging;
        private void ExceptionForm_Load ( object a, EventArgs b )
        {
        }
        //------------
        // End drag & drop form
        //------------

        //------------
        private void panel2_Resize ( object a, EventArgs b )
        {
        }
        //------------
        private void writeExceptionData ( StringBuilder a )
        {
        }
        //------------
        private void BtnContinue_Click ( object a, EventArgs b )
        {
        }
        //------------
        private void buttonWriteToEmail_Click ( object a, EventArgs b )
        {
        }
        //------------
        private void buttonDetail_Click ( object a, EventArgs b )
        {
        }
        //------------
        private void buttonDimension_Click ( object a, EventArgs b )
        {
        }
        //------------
        private void textBoxCustomerDescription_TextChanged ( object a, EventArgs b )
        {
        }
        //------------
        private void timer1_Tick ( object a, EventArgs b )
        {
        }
        //------------
        private void panel1_Paint ( object a, PaintEventArgs b )
        {
        }
        //------------
        private void panel1_MouseDown ( object a, MouseEventArgs b )
        {
        }
        //------------
        private void panel1_MouseMove ( object a, MouseEventArgs b )
        {
        }
        //------------
        private void panel1_MouseUp ( object a, MouseEventArgs b )
        {
        }
        //------------
        private void ExceptionForm_KeyPress ( object a, KeyPressEventArgs b )
        {
        }
        //------------
        protected override void Dispose ( bool disposing )
        {
        }
        //------------
        private void InitializeComponent ()
        {

        }
        //----------
        private int savedWidth, savedHeight;
        /// <summary>
        /// Instance copy of the exception shown by this dialog; separate from the static
        /// softwareVersion and defaultParent shared by all dialogs.
        /// </summary>
        private System.Exception exception;
        /// <summary>
        /// Static, so one value serves every ExceptionForm in the process.
        /// </summary>
        private static String softwareVersion;
        private String extraDetailsText, detailsText;
        /// <summary>
        /// Static, so one parent reference is shared by every ExceptionForm in the process.
        /// </summary>
        private static System.Windows.Forms.Form defaultParent;
    }
}
