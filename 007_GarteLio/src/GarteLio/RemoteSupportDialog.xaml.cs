using System.Windows;
using System.Windows.Input;

namespace GarteLio
{
    /// <summary>
    /// Interaction logic for RemoteSupportDialog.xaml
    /// </summary>
    public partial class RemoteSupportDialog : Window
    {
        public RemoteSupportDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Escape closes the dialog.
        /// </summary>
        private void FeedbackDialog_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }
    }
}
