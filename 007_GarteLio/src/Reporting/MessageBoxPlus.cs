using System.Windows;

namespace Reporting
{
    public enum ButtonNames { OK }

    /// <summary>
    /// Tells the user something in a message box with the named buttons.
    /// </summary>
    public static class MessageBoxPlus
    {
        public static void Show(string text, string caption, ButtonNames buttons)
        {
            MessageBox.Show(text, caption, MessageBoxButton.OK);
        }
    }
}
