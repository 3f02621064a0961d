using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace GarteLio.Behavior
{
    /// <summary>
    /// This behavior can be applied to TextBox elements to keep the cursor at the end of the text whenever the text changes.
    /// </summary>
    public class CursorAtTextboxEndBehavior : Behavior<UIElement>
    {
        protected override void OnAttached()
        {
            // Only TextBox hosts are hooked; other elements are left untouched.
            if (AssociatedObject is TextBox textBox)
                textBox.TextChanged += MoveCursorToEnd;
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject is TextBox textBox)
                textBox.TextChanged -= MoveCursorToEnd;
        }

        /// <summary>
        /// A zero-length selection at Text.Length places the caret after the last character.
        /// </summary>
        private void MoveCursorToEnd(object sender, RoutedEventArgs e) => (sender as TextBox)?.Select((sender as TextBox).Text.Length, 0);
    }
}
