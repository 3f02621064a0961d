/*
 * A radio button whose text is its zero-based index shown counted from one, followed by a name
 * that a right click lets the user edit in place. Changes to either dependency property rebuild
 * the text through UpdateContent. While a text box is the content, that rebuild is skipped, and
 * ending an edit clears the box first so the text can be rebuilt.
 */
namespace TelneVex2
{
    using global::Telerik.Windows.Controls;
    using TelneVex;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class PrefixedRadioButton : RadRadioButton
    {
        public static readonly DependencyProperty IndexProperty;
        public static readonly DependencyProperty DisplayNameProperty;

        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        /// <summary>
        /// A right click on the button renames it.
        /// </summary>
        public PrefixedRadioButton()
        {
            PreviewMouseRightButtonUp += OnMouseButton;
            UpdateContent();
        }

        private static void OnIndexChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as PrefixedRadioButton)?.UpdateContent();
        }

        private static void OnDisplayNameChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as PrefixedRadioButton)?.UpdateContent();
        }

        /// <summary>
        /// The button shows its place (the index counted from 1) before its name, e.g. "2. Left
        /// edge"; without an index only the name.
        /// </summary>
        private void UpdateContent()
        {
            // While editing, the TextBox is the content; rebuilding here would throw away the edit
            // in progress.
            if (Content is TextBox)
            {
                return;
            }
            // With the default Index of -1 only the name shows; Index 1 and name "Left" give "2.
            // Left".
            Content = Index < 0 ? DisplayName : (Index + 1) + ". " + DisplayName;
        }

        private void OnMouseButton(object sender, MouseButtonEventArgs e)
        {
            // A right click during an edit leaves the open text box as it is.
            if (Content is TextBox)
            {
                return;
            }
            BeginEdit();
            e.Handled = true;
        }

        /// <summary>
        /// The name is edited in place: Enter or leaving the box keeps it, Escape drops the edit.
        /// </summary>
        private void BeginEdit()
        {
            TextBox textBox = new TextBox { Text = DisplayName, MinWidth = 60 };
            textBox.KeyDown += (sender, e) =>
            {
                if (e.Key == Key.Enter)
                {
                    CommitEdit(textBox);
                    e.Handled = true;
                }
                else if (e.Key == Key.Escape)
                {
                    EndEdit();
                    e.Handled = true;
                }
            };
            // Enter commits and removes the box, which can also take its focus, so a commit can
            // run twice; CommitEdit's first check lets only the first one through.
            textBox.LostKeyboardFocus += (sender, e) => CommitEdit(textBox);
            Content = textBox;
            textBox.Focus();
            textBox.SelectAll();
        }

        private void CommitEdit(TextBox textBox)
        {
            // The box is no longer the content once an earlier commit or Escape has ended the
            // edit, so the later call does nothing.
            if (Content != textBox)
            {
                return;
            }
            string name = textBox.Text.Trim();
            // Clearing the box before the name changes lets the DisplayName callback rebuild the
            // text. A blank or all-space entry keeps the old name.
            EndEdit();
            if (name.Length > 0)
            {
                DisplayName = name;
            }
        }

        private void EndEdit()
        {
            // Content is cleared so UpdateContent's TextBox check no longer stops the rebuild.
            Content = null;
            UpdateContent();
        }

        static PrefixedRadioButton()
        {
            IndexProperty = DependencyProperty.Register("Index", typeof(int), typeof(PrefixedRadioButton), new PropertyMetadata(-1, new PropertyChangedCallback(OnIndexChanged)));
            DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(PrefixedRadioButton), new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnDisplayNameChanged)));
        }
    }
}
