/*
 * Shows a borderless, draggable splash form on a thread of its own and closes it from another
 * thread. CreateSplash builds the form only when none is running, hooks a FormClosed handler that
 * clears the static splashRunning reference, and starts a thread that runs the form's ShowAsMain.
 * Shutdown later polls until the form's handle exists, then posts CloseShutdown to the splash
 * thread with BeginInvoke. The static text setters only store strings, and a 10 ms timer keeps
 * calling Update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace RenveNex
{
    public partial class Splash : Form
    {
        public static Splash SplashSingleton { get; private set; }
        /// <summary>
        /// The live splash form, or null when none is up; CreateSplash and the constructor set it,
        /// and Splash_FormClosed_2 clears it when the form closes.
        /// </summary>
        private static Splash splashRunning;


        /// <summary>
        /// Returns at once when no splash exists; otherwise the close runs on the splash thread,
        /// and this call doesn't wait for it to finish.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Shutdown()
        {
            int pass;

            if (Splash.splashRunning == null)
            {
                return;
            }
            // Created turns true once the form's window handle exists; polling every 100 ms for at
            // most 50 passes caps the wait at about five seconds, after which the close is
            // skipped.
            for (pass = 0; pass < 50; pass++)
            {
                if (Splash.splashRunning.Created == true)
                {
                    break;
                }
                System.Threading.Thread.Sleep(100);
            }
            if (Splash.splashRunning.Created == true)
            {
                // BeginInvoke needs the handle checked above and queues CloseShutdown on the
                // thread that owns the form, since WinForms controls must be touched on their
                // creating thread.
                Splash.splashRunning.BeginInvoke(new CloseShutdownHandler(Splash.splashRunning.CloseShutdown), new object[0]);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void Splash_FormClosed_2(object sender, FormClosedEventArgs e)
        {
            Splash.splashRunning = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CreateSplash()
        {
            // Repeated calls while a splash is up do nothing, so only one form is tracked at a
            // time.
            if (Splash.splashRunning == null)
            {
                Splash.splashRunning = new Splash();
                Splash.splashRunning.FormClosed += new FormClosedEventHandler(Splash.Splash_FormClosed_2);
                // The form object is built on the caller's thread, but ShowAsMain runs on
                // splashThread.
                Splash.splashThread = new Thread(new ThreadStart(Splash.splashRunning.ShowAsMain));
                Splash.splashThread.Start();
            }
        }

        private double percentComplete;

        private double percentIncrement;

        private static Thread splashThread;

        public static ShowMainWindow parentShow;

        public static Form parent;

        private static string title = "";

        private static string version;

        private static string copyright;

        private static string product;

        private static string message;

        /// <summary>
        /// Client point where the pointer was last seen without the left button; it serves as the
        /// grab offset while dragging.
        /// </summary>
        private Point MouseDownLocation = new Point(0, 0);

        private Point Position = new Point(0, 0);

        private System.ComponentModel.IContainer components = null;

        private Label lblVersion;

        private Label lblTitle;

        private Panel barTop;

        private Panel barOut;

        private System.Windows.Forms.Timer timer1;

        private Panel barSelected;

        private Label lblProgress;

        private Panel barIn;

        private Label lblMessage;





        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void lblVersion_Click(object sender, EventArgs e)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Runs every 10 ms, the interval set in InitializeComponent; Update paints any
            // invalidated areas right away.
            this.Update();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Splash_MouseDown(object sender, MouseEventArgs e)
        {
            this.MouseDownLocation = e.Location;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Splash_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Moves the form by how far the pointer is from the grab point: at Location (100,
                // 100) with the grab at (10, 10) and the pointer at (15, 12), the form goes to
                // (105, 102), so the grab point stays under the pointer.
                Point position = new Point(this.Location.X + (e.X - this.MouseDownLocation.X), this.Location.Y + (e.Y - this.MouseDownLocation.Y));
                this.Position = position;
                this.Location = position;
            }
            else
            {
                // Without the left button the grab point follows the pointer, so the next drag
                // starts from wherever the button goes down.
                this.MouseDownLocation = e.Location;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Splash()
        {
            this.percentComplete = 0.0;
            this.percentIncrement = 0.0;
            try
            {
                this.InitializeComponent();
                Splash.splashRunning = this;
            }
            catch (Exception e)
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void Splash_FormClosed(object sender, FormClosedEventArgs e)
        {
            Splash.SplashSingleton = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void LowerWindow()
        {
            // Uses SplashSingleton, so calling it while that property is null throws
            // NullReferenceException.
            Splash.SplashSingleton.SendToBack();
        }

        /// <summary>
        /// Title and the four properties below are write-only: each setter stores its text in a
        /// static field and doesn't change any label.
        /// </summary>
        public static string Title
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                Splash.title = value;
            }
        }

        public static string SplashMessage
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                Splash.message = value;
            }
        }

        public static string Version
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                Splash.version = value;
            }
        }

        public static string Copyright
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                Splash.copyright = value;
            }
        }

        public static string Product
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                Splash.product = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Splash_FormClosed_1(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Builds the layout: title and version labels over a stretched background image, a message
        /// label near the bottom, and barOut holding barSelected, which starts at zero width, and
        /// barIn. barTop, barIn and barOut all start hidden. The form has no border and opens
        /// centred, and the drag handlers are attached here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblMessage = new Label();
            this.lblVersion = new Label();
            this.lblProgress = new Label();
            this.barTop = new Panel();
            this.barIn = new Panel();
            this.barOut = new Panel();
            this.barSelected = new Panel();
            this.barOut.SuspendLayout();
            //
            // lblTitle
            //
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("Lucida Console", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new Point(0x20, 14);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.RightToLeft = RightToLeft.No;
            this.lblTitle.Size = new Size(276, 0xfa);
            this.lblTitle.TabIndex = 6;
            this.lblTitle.Text = "Title";
            this.lblTitle.Click += new EventHandler(this.lblVersion_Click);
            //
            // timer1
            //
            this.timer1.Enabled = true;
            this.timer1.Interval = 10;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            //
            // lblMessage
            //
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = SystemColors.Control;
            this.lblMessage.Font = new Font("Lucida Console", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblMessage.Location = new Point(13, 0x20f);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(0x52, 13);
            this.lblMessage.TabIndex = 8;
            this.lblMessage.Text = "Starting Program";
            //
            // lblVersion
            //
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = Color.Transparent;
            this.lblVersion.Font = new Font("Lucida Console", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblVersion.ForeColor = Color.White;
            this.lblVersion.Location = new Point(0x101, 20);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.RightToLeft = RightToLeft.No;
            this.lblVersion.Size = new Size(0x18d, 0xaa);
            this.lblVersion.TabIndex = 9;
            this.lblVersion.Text = "Version";
            //
            // lblProgress
            //
            this.lblProgress.AutoSize = true;
            this.lblProgress.BackColor = Color.Transparent;
            this.lblProgress.Font = new Font("Lucida Console", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblProgress.ForeColor = Color.White;
            this.lblProgress.Location = new Point(480, 8);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.RightToLeft = RightToLeft.No;
            this.lblProgress.Size = new Size(0x1a, 14);
            this.lblProgress.TabIndex = 10;
            this.lblProgress.Text = "0%";
            //
            // barTop
            //
            this.barTop.BackColor = Color.FromArgb(0xa0, 18, 0x20, 0x28);
            this.barTop.Location = new Point(0, 0);
            this.barTop.Name = "barTop";
            this.barTop.Size = new Size(520, 30);
            this.barTop.TabIndex = 11;
            this.barTop.Visible = false;
            //
            // barIn
            //
            this.barIn.BackColor = Color.Transparent;
            this.barIn.Location = new Point(0, 0);
            this.barIn.Name = "barIn";
            this.barIn.Size = new Size(454, 0x1c);
            this.barIn.TabIndex = 12;
            this.barIn.Visible = false;
            //
            // barOut
            //
            this.barOut.BackColor = Color.Gray;
            this.barOut.BackgroundImageLayout = ImageLayout.Stretch;
            this.barOut.BorderStyle = BorderStyle.FixedSingle;
            this.barOut.Controls.Add(this.barSelected);
            this.barOut.Controls.Add(this.barIn);
            this.barOut.Location = new Point(0x33, 0x1e0);
            this.barOut.Name = "barOut";
            this.barOut.Size = new Size(0x1c8, 30);
            this.barOut.TabIndex = 13;
            this.barOut.Visible = false;
            //
            // barSelected
            //
            this.barSelected.BackColor = Color.Maroon;
            this.barSelected.Location = new Point(0, 0);
            this.barSelected.Name = "barSelected";
            this.barSelected.Size = new Size(0, 30);
            this.barSelected.TabIndex = 13;
            //
            // Splash
            //
            this.BackColor = Color.White;
            this.BackgroundImage = global::RenveNex.Properties.Resources.telerik_splash;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(0x229, 629);
            this.Controls.Add(this.barOut);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.barTop);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "Splash";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MouseDown += new MouseEventHandler(this.Splash_MouseDown);
            this.MouseMove += new MouseEventHandler(this.Splash_MouseMove);
            this.barOut.ResumeLayout(false);

        }
    }
}
