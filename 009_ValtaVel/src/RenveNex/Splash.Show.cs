using System.Windows.Forms;

namespace RenveNex
{
    public partial class Splash
    {
        /// <summary>
        /// Shows the program's main window once the splash has closed.
        /// </summary>
        public delegate void ShowMainWindow();

        public delegate void CloseShutdownHandler();

        /// <summary>
        /// Start of the splash thread: fills in the texts set so far and runs the splash's own
        /// message loop until the form closes.
        /// </summary>
        private void ShowAsMain()
        {
            this.lblTitle.Text = Splash.title;
            this.lblVersion.Text = Splash.version;
            if (Splash.message != null)
            {
                this.lblMessage.Text = Splash.message;
            }
            Application.Run(this);
        }

        /// <summary>
        /// Runs on the splash thread (see Shutdown): closes the splash and hands over to the main
        /// window through parentShow, on the main window's own thread.
        /// </summary>
        private void CloseShutdown()
        {
            this.Close();
            if (Splash.parent != null && Splash.parentShow != null && Splash.parent.IsHandleCreated)
            {
                Splash.parent.BeginInvoke(Splash.parentShow);
            }
        }
    }
}
