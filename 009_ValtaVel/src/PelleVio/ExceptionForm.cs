/*
 * Shows a caught exception in a borderless modal dialog. The dialog offers a blinking box for the
 * user's own description, a collapsible read-only block of technical details, and buttons to send
 * the report or continue. The constructor builds the details text once, with
 * FENDETOExceptionHelper supplying the exception part, and keeps it in detailsText. Both the
 * details box and the emailed report use that text. The static SoftwareVersion and DefaultParent
 * are shared by every dialog, so set them before Show. Moving the dialog is done by hand through
 * panel1's mouse events, because the form has no system title bar.
 */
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
        /// The program version written into every report.
        /// </summary>
        public static String SoftwareVersion
        {
            get { return softwareVersion; }
            set { softwareVersion = value; }
        }

        /// <summary>
        /// The window the dialog is shown over.
        /// </summary>
        public static Form DefaultParent
        {
            get { return defaultParent; }
            set { defaultParent = value; }
        }

        /// <summary>
        /// Shows the exception in the dialog and answers how it was closed; a test sets
        /// UnitTestForcedResult to be answered that without a dialog.
        /// </summary>
        public static DialogResult Show ( Exception ex )
        {
            // DialogResult.None is the field's default value, so the dialog only opens when no
            // test has forced a result.
            if (UnitTestForcedResult != DialogResult.None)
                return UnitTestForcedResult;
            // The using block disposes the form, and with it the timer, once the modal loop
            // returns; the result was set by the button that closed it.
            using (ExceptionForm form = new ExceptionForm( ex ))
                return form.ShowDialog( defaultParent );
        }

        /// <summary>
        /// A static field shared by Show and DumpToMessageBox; any value other than None suppresses
        /// every dialog until it is reset to None.
        /// </summary>
        public static DialogResult UnitTestForcedResult;

        /// <summary>
        /// The technical details of the report: version, extra details, then the exception data.
        /// </summary>
        public String Details => detailsText;

        //----------
        public ExceptionForm ( Exception ex, string extraDetails = null )
        {
            // The controls must exist before the details text is put into textBoxTechnicalDetail
            // below.
            InitializeComponent();
            // exception and extraDetailsText are read by writeExceptionData, so they are assigned
            // before it runs.
            exception = ex;
            extraDetailsText = extraDetails;
            StringBuilder data = new StringBuilder();
            writeExceptionData( data );
            detailsText = data.ToString();
            textBoxTechnicalDetail.Text = detailsText;
            // Collapses row 3 so the dialog starts without the details section, then focuses and
            // tints the description box.
            displayDetails( false );
            displayCustomerDescription();
        }

        //----------
        /// <summary>
        /// The exception's message, written inside the message box frame.
        /// </summary>
        public void DrawGroupBoxMessage ( PaintEventArgs e )
        {
            // Shrinks the client area by 8 pixels on each side and moves it down 8 more to clear
            // the caption, so a 500 by 90 box draws into (8, 16, 484 by 74); WordBreak wraps long
            // messages.
            Rectangle area = groupBox1.ClientRectangle;
            area.Inflate( -8, -8 );
            area.Y += 8;
            TextRenderer.DrawText( e.Graphics, exception?.Message ?? string.Empty, groupBox1.Font, area, groupBox1.ForeColor, TextFormatFlags.WordBreak );
        }
        //-------------
        //----------
        public void displayDetails ( bool showDetails )
        {
            groupBox4.Visible = showDetails;
            // Row 3 is the details row in the order the rows are added in InitializeComponent.
            // Percent 100 lets it take all the height left over, while Absolute 0 collapses it.
            // Reordering the rows would make this toggle the wrong one.
            tableLayoutPanel.RowStyles[3].SizeType = showDetails ? SizeType.Percent : SizeType.Absolute;
            tableLayoutPanel.RowStyles[3].Height = showDetails ? 100 : 0;
            buttonDimension.Text = showDetails ? "Hide details" : "Details";
        }
        //----------
        /// <summary>
        /// The customer's description box is where the dialog starts; while it is empty it blinks.
        /// </summary>
        public void displayCustomerDescription ()
        {
            // The description box takes focus so the user can type at once; the first tint is
            // applied here, before the timer has ticked.
            ActiveControl = textBoxCustomerDescription;
            changeCustomerDescriptionBackground();
        }
        //----------
        public void changeCustomerDescriptionBackground ()
        {
            // Called by both the timer and TextChanged. Any text stops the blinking for good and
            // restores the normal background.
            if (textBoxCustomerDescription.Text.Length > 0)
            {
                timer1.Stop();
                textBoxCustomerDescription.BackColor = SystemColors.Window;
            }
            else
            {
                // Alternates between the two colours on each call, so at the timer's 500 ms
                // interval an empty box flashes once per second.
                textBoxCustomerDescription.BackColor = textBoxCustomerDescription.BackColor == Color.LightYellow ? SystemColors.Window : Color.LightYellow;
            }
        }
        //----------
        /// <summary>
        /// Hands the report (the customer's description and the details) to the mail program; true
        /// when it was sent.
        /// </summary>
        public bool emailErrorReport ( bool ignoreErrors = false )
        {
            // The user's description comes first, then a blank line, then the same text that the
            // details box shows.
            string body = textBoxCustomerDescription.Text + Environment.NewLine + Environment.NewLine + detailsText;
            MAPI mail = new MAPI();
            // Runs the send on a thread-pool thread and blocks on Result, so the dialog does not
            // respond until the mail call returns. Zero counts as success; any other number is
            // shown to the user unless ignoreErrors is set.
            int result = System.Threading.Tasks.Task.Run( () => mail.SendMailPopup( "Error report " + softwareVersion + ": " + exception?.Message, body, ignoreErrors ) ).Result;
            if (result != 0)
            {
                if (!ignoreErrors)
                    MessageBox.Show( this, "The error report could not be sent (" + result + ").", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return false;
            }
            flagReported();
            return true;
        }
        //----------
        private void flagReported ()
        {
            // The button stays disabled after a successful send, so a second report cannot be sent
            // from the same dialog.
            buttonWriteToEmail.Enabled = false;
            buttonWriteToEmail.Text = "Report sent";
        }
        //----------
        /// <summary>
        /// Escape continues, as the Continue button does.
        /// </summary>
        public void processKeyPress ( KeyPressEventArgs e )
        {
            // KeyPreview is set in InitializeComponent, so the form sees Escape even while a text
            // box has focus. Handled stops the key from reaching that box.
            if (e.KeyChar == (char)Keys.Escape)
            {
                e.Handled = true;
                BtnContinue_Click( this, EventArgs.Empty );
            }
        }
        //-------------
        // Drag & drop form
        //-------------
        /// <summary>
        /// Whether the screen point a lies on control b.
        /// </summary>
        private bool isClicking ( Point a, Control b )
        {
            // Converts the screen point into b's own coordinates before testing it against b's
            // client rectangle; a hidden control never counts.
            return b.Visible && b.ClientRectangle.Contains( b.PointToClient( a ) );
        }
        //-------------
        /// <summary>
        /// Whether the screen point a lies on the control named b (the title bar).
        /// </summary>
        private bool isClickingBar ( Point a, string b )
        {
            // The search includes all children because panel1 sits inside tableLayoutPanel rather
            // than directly on the form. When no control has that name, the answer is false.
            Control[] bars = Controls.Find( b, true );
            return bars.Length > 0 && isClicking( a, bars[0] );
        }
        //-------------
        /// <summary>
        /// Moves the dialog by the mouse's way from one screen point to the other.
        /// </summary>
        public void Drag ( Point from, Point to )
        {
            setPosition( from, to );
        }
        //-------------
        private void setPosition ( Point a, Point b )
        {
            // Adds the mouse's offset since the press to the form's position at the press. With
            // the form at (100,100), a press at (300,110) and the mouse now at (350,130), the form
            // moves to (150,120).
            Location = new Point( formStartPoint.X + b.X - a.X, formStartPoint.Y + b.Y - a.Y );
        }
        //-------------
        public void CaptureStartMousePosition ()
        {
            // The mouse and form positions are both taken at the press so that later moves are
            // relative to them. Dragging only starts when the press lands on the title bar.
            dragStartPoint = Cursor.Position;
            formStartPoint = Location;
            isDragging = isClickingBar( dragStartPoint, panel1.Name );
        }
        //-------------
        public void InterperateMousePosition ( Point mouseLocation )
        {
            // While no drag is under way, the move only updates the cursor.
            if (isDragging)
                Drag( dragStartPoint, mouseLocation );
            else
                setCursor( Cursors.SizeAll, PointToClient( mouseLocation ).Y, panel1.Height );
        }
        //-------------
        /// <summary>
        /// A double click on the title bar puts the dialog back where it began, in the middle of
        /// its screen.
        /// </summary>
        private void handleDoubleClick ( Point a )
        {
            if (!isClickingBar( a, panel1.Name ))
                return;
            // Uses the working area of the screen that holds most of the form, which excludes the
            // taskbar. For a 1920 by 1040 area at the origin, a 520 by 310 form goes to (700,
            // 365).
            Rectangle screen = Screen.FromControl( this ).WorkingArea;
            Location = new Point( screen.X + ( screen.Width - Width ) / 2, screen.Y + ( screen.Height - Height ) / 2 );
        }
        //-------------
        private bool IsPointInRange ( int a, int b, int c )
        {
            // Both bounds are inclusive.
            return a >= b && a <= c;
        }
        //-------------
        /// <summary>
        /// Keeps the title bar on the screen after a drag.
        /// </summary>
        public void CheckBorder ()
        {
            Rectangle screen = Screen.FromControl( this ).WorkingArea;
            // Leaves the form where it is while at least 50 pixels of it stay on screen
            // horizontally. Otherwise it clamps the form fully inside. On a 0 to 1920 screen with
            // Width 520, Left may range from -470 to 1870, and a Left of 1900 becomes max(0,
            // min(1900, 1400)) = 1400.
            int x = IsPointInRange( Left, screen.Left - Width + 50, screen.Right - 50 ) ? Left : Math.Max( screen.Left, Math.Min( Left, screen.Right - Width ) );
            // Vertically, the top may go no higher than the screen top and no lower than where the
            // title bar still fits. With Bottom 1040 and a 32 pixel bar, a Top of 1020 is pulled
            // back to max(Top of screen, 1040 minus the form's Height).
            int y = IsPointInRange( Top, screen.Top, screen.Bottom - panel1.Height ) ? Top : Math.Max( screen.Top, Math.Min( Top, screen.Bottom - Height ) );
            Location = new Point( x, y );
        }
        //-------------
        /// <summary>
        /// Cursor a over the range 0 to c of the position b (the title bar), the default elsewhere.
        /// </summary>
        private void setCursor ( Cursor a, int b, int c )
        {
            // This sets the form's own Cursor, which its child controls take up unless they set
            // their own.
            Cursor = IsPointInRange( b, 0, c ) ? a : Cursors.Default;
        }
        //------------
        private Point dragStartPoint, formStartPoint;
        /// <summary>
        /// Only true between a press on the title bar and the next mouse-up; it decides whether a
        /// mouse move drags the form or only changes the cursor.
        /// </summary>
        private bool isDragging;
        private void ExceptionForm_Load ( object a, EventArgs b )
        {
            // The size is taken at Load, after the layout has run, so buttonDimension_Click can
            // return to it when the details are hidden.
            savedWidth = Width;
            savedHeight = Height;
            // Starts the blinking of the empty description box.
            timer1.Start();
        }
        //------------
        // End drag & drop form
        //------------

        //------------
        /// <summary>
        /// The buttons stay at the right of their panel.
        /// </summary>
        private void panel2_Resize ( object a, EventArgs b )
        {
            // Right-aligns Continue with a 6 pixel margin and puts Send report 6 pixels to its
            // left. A 520 pixel panel gives Continue a Left of 414 and Send report 288.
            btnContinue.Left = panel2.ClientSize.Width - btnContinue.Width - 6;
            buttonWriteToEmail.Left = btnContinue.Left - buttonWriteToEmail.Width - 6;
        }
        //------------
        private void writeExceptionData ( StringBuilder a )
        {
            a.AppendLine( "Version: " + softwareVersion );
            // The "s" format is the sortable ISO 8601 style, so reports sort and compare as text.
            a.AppendLine( "Date: " + DateTime.Now.ToString( "s" ) );
            a.AppendLine( "Machine: " + Environment.MachineName + ", " + Environment.OSVersion );
            if (!string.IsNullOrEmpty( extraDetailsText ))
                a.AppendLine( FENDETOExceptionHelper.ExtraInfoTag + ": " + extraDetailsText );
            a.Append( FENDETOExceptionHelper.BuildExceptionData( exception ) );
        }
        //------------
        private void BtnContinue_Click ( object a, EventArgs b )
        {
            // Setting DialogResult is what Show returns; Escape arrives here too, through
            // processKeyPress.
            DialogResult = DialogResult.OK;
            Close();
        }
        //------------
        private void buttonWriteToEmail_Click ( object a, EventArgs b )
        {
            emailErrorReport();
        }
        //------------
        private void buttonDetail_Click ( object a, EventArgs b )
        {
            // Toggles from the details group's current visibility, so the button text and the row
            // height always follow the group.
            displayDetails( !groupBox4.Visible );
        }
        //------------
        /// <summary>
        /// Shows or hides the details, the dialog growing by the details' room or going back to its
        /// first size.
        /// </summary>
        private void buttonDimension_Click ( object a, EventArgs b )
        {
            // The toggle runs first, because the new size depends on the visibility it has just
            // set.
            buttonDetail_Click( a, b );
            // Showing the details makes the form at least 640 wide and 240 taller, so a saved 520
            // by 310 becomes 640 by 550. Hiding them goes back to the size saved at Load.
            Size = groupBox4.Visible ? new Size( Math.Max( savedWidth, 640 ), savedHeight + 240 ) : new Size( savedWidth, savedHeight );
        }
        //------------
        private void textBoxCustomerDescription_TextChanged ( object a, EventArgs b )
        {
            changeCustomerDescriptionBackground();
        }
        //------------
        private void timer1_Tick ( object a, EventArgs b )
        {
            changeCustomerDescriptionBackground();
        }
        //------------
        /// <summary>
        /// The title bar: the dialog's title beside its icon.
        /// </summary>
        private void panel1_Paint ( object a, PaintEventArgs b )
        {
            // The bold font is derived from the form's font and disposed after every paint. The
            // title starts 6 pixels right of the icon.
            using (Font title = new Font( Font, FontStyle.Bold ))
                TextRenderer.DrawText( b.Graphics, Text, title, new Point( pictureBox1.Right + 6, 8 ), Color.White );
        }
        //------------
        private void panel1_MouseDown ( object a, MouseEventArgs b )
        {
            // A double click re-centres the dialog; any other press may begin a drag.
            if (b.Clicks == 2)
                handleDoubleClick( Cursor.Position );
            else
                CaptureStartMousePosition();
        }
        //------------
        private void panel1_MouseMove ( object a, MouseEventArgs b )
        {
            InterperateMousePosition( Cursor.Position );
        }
        //------------
        private void panel1_MouseUp ( object a, MouseEventArgs b )
        {
            // Ending the drag first means later moves only change the cursor; CheckBorder then
            // pulls the form back if too much of it left the screen.
            isDragging = false;
            CheckBorder();
        }
        //------------
        private void ExceptionForm_KeyPress ( object a, KeyPressEventArgs b )
        {
            processKeyPress( b );
        }
        //------------
        protected override void Dispose ( bool disposing )
        {
            if (disposing)
                components?.Dispose();
            base.Dispose( disposing );
        }
        //------------
        /// <summary>
        /// A borderless dialog: the title bar (dragged to move it), the message, the customer's
        /// description, the technical details (hidden at first) and the buttons.
        /// </summary>
        private void InitializeComponent ()
        {
            // The timer is created inside components so that Dispose releases it.
            components = new Container();
            timer1 = new Timer( components ) { Interval = 500 };
            // panel1 is the hand-made title bar; its Paint and mouse handlers are attached below.
            panel1 = new Panel { Name = "panel1", Dock = DockStyle.Fill, BackColor = Color.FromArgb( 160, 30, 30 ) };
            pictureBox1 = new PictureBox { Name = "pictureBox1", Image = SystemIcons.Error.ToBitmap(), SizeMode = PictureBoxSizeMode.Zoom, Location = new Point( 6, 4 ), Size = new Size( 24, 24 ) };
            groupBox1 = new GroupBox { Name = "groupBox1", Dock = DockStyle.Fill, Text = "An error occurred" };
            pictureBox2 = new PictureBox { Name = "pictureBox2", Image = SystemIcons.Warning.ToBitmap(), SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Right, Width = 48 };
            groupBox3 = new GroupBox { Name = "groupBox3", Dock = DockStyle.Fill, Text = "What were you doing when the error occurred?" };
            textBoxCustomerDescription = new TextBox { Name = "textBoxCustomerDescription", Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
            groupBox4 = new GroupBox { Name = "groupBox4", Dock = DockStyle.Fill, Text = "Technical details" };
            textBoxTechnicalDetail = new TextBox { Name = "textBoxTechnicalDetail", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            panel2 = new Panel { Name = "panel2", Dock = DockStyle.Fill };
            label2 = new Label { Name = "label2", AutoSize = true, Location = new Point( 6, 12 ), Text = "Please describe what you were doing, then send the report." };
            buttonDimension = new Button { Name = "buttonDimension", Location = new Point( 6, 36 ), Size = new Size( 100, 26 ), Text = "Details" };
            buttonWriteToEmail = new Button { Name = "buttonWriteToEmail", Top = 36, Size = new Size( 120, 26 ), Text = "Send report" };
            btnContinue = new Button { Name = "btnContinue", Top = 36, Size = new Size( 100, 26 ), Text = "Continue" };
            tableLayoutPanel = new TableLayoutPanel { Name = "tableLayoutPanel", Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 5 };
            SuspendLayout();
            panel1.Controls.Add( pictureBox1 );
            groupBox1.Controls.Add( pictureBox2 );
            groupBox3.Controls.Add( textBoxCustomerDescription );
            groupBox4.Controls.Add( textBoxTechnicalDetail );
            panel2.Controls.AddRange( new Control[] { label2, buttonDimension, buttonWriteToEmail, btnContinue } );
            tableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100 ) );
            // Row heights, top to bottom, are for the title bar, message, description, details (0,
            // collapsed) and buttons; displayDetails uses index 3.
            tableLayoutPanel.RowStyles.Add( new RowStyle( SizeType.Absolute, 32 ) );
            tableLayoutPanel.RowStyles.Add( new RowStyle( SizeType.Absolute, 90 ) );
            tableLayoutPanel.RowStyles.Add( new RowStyle( SizeType.Absolute, 110 ) );
            tableLayoutPanel.RowStyles.Add( new RowStyle( SizeType.Absolute, 0 ) );
            tableLayoutPanel.RowStyles.Add( new RowStyle( SizeType.Absolute, 70 ) );
            tableLayoutPanel.Controls.Add( panel1, 0, 0 );
            tableLayoutPanel.Controls.Add( groupBox1, 0, 1 );
            tableLayoutPanel.Controls.Add( groupBox3, 0, 2 );
            tableLayoutPanel.Controls.Add( groupBox4, 0, 3 );
            tableLayoutPanel.Controls.Add( panel2, 0, 4 );
            Controls.Add( tableLayoutPanel );
            // Enter triggers Continue, the same as Escape does through the key handler.
            AcceptButton = btnContinue;
            ClientSize = new Size( 520, 310 );
            // With no border there is no system caption, so moving, centring and screen clamping
            // are all handled through panel1.
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            Name = "ExceptionForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Error";
            groupBox1.Paint += ( sender, e ) => DrawGroupBoxMessage( e );
            panel1.Paint += panel1_Paint;
            panel1.MouseDown += panel1_MouseDown;
            panel1.MouseMove += panel1_MouseMove;
            panel1.MouseUp += panel1_MouseUp;
            panel2.Resize += panel2_Resize;
            btnContinue.Click += BtnContinue_Click;
            buttonWriteToEmail.Click += buttonWriteToEmail_Click;
            buttonDimension.Click += buttonDimension_Click;
            textBoxCustomerDescription.TextChanged += textBoxCustomerDescription_TextChanged;
            timer1.Tick += timer1_Tick;
            Load += ExceptionForm_Load;
            KeyPress += ExceptionForm_KeyPress;
            // false skips an immediate layout pass; the layout runs when the form is shown.
            ResumeLayout( false );
        }
        //----------
        private int savedWidth, savedHeight;
        private System.Exception exception;
        /// <summary>
        /// Static, so every report uses the last version that was set, or null when none was set.
        /// </summary>
        private static String softwareVersion;
        private String extraDetailsText, detailsText;
        /// <summary>
        /// Static and shared; a null owner lets ShowDialog use the currently active window.
        /// </summary>
        private static System.Windows.Forms.Form defaultParent;
    }
}
