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

        private void FeedbackDialog_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
