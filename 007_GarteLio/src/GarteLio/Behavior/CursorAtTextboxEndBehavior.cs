/*
 * Moves a TextBox's caret to the end of its text whenever the box gets focus; attaching it to any
 * other element type throws InvalidOperationException.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;



namespace GarteLio.Behavior
{
    public class CursorAtTextboxEndBehavior : Behavior<UIElement>
    {
        private TextBox _textBox;

        protected override void OnAttached()
        {
            base.OnAttached();
            // The cast result is kept so the focus handler and OnDetaching both use the same box.
            if (AssociatedObject is TextBox associatedControl) _textBox = associatedControl;
            else throw new InvalidOperationException("FocusAtTextbox Behavior target MUST be a TextBox!");

            _textBox.GotFocus += TextBox_GotFocus; ;
        }

        protected override void OnDetaching()
        {
            _textBox.GotFocus -= TextBox_GotFocus; ;
            base.OnDetaching();
        }

        /// <summary>
        /// Text.Length puts the caret after the last character, e.g. index 5 for "hello".
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Set the caret position to the end of the text
            _textBox.CaretIndex = _textBox.Text.Length;
        }
    }

}
