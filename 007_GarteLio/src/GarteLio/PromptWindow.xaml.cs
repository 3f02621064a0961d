/*
 * Code-behind for a WPF prompt window: once the window has loaded, keyboard focus moves to the
 * text box tbox, and Answer returns that box's current text.
 */
#region [Imports]
using System.Windows;
#endregion [Imports]

namespace GarteLio
{
    public partial class PromptWindow : Window
    {
        // Constructor
        public PromptWindow()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(Window_Loaded);
        }

        void Window_Loaded(object o, RoutedEventArgs e)
        {
            tbox.Focus();
        }

        public string Answer
        {
            get
            {
                return tbox.Text;
            }
        }
    }
}
