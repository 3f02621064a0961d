namespace TelneVex2
{
    using global::Telerik.Windows.Controls;
    using TelneVex;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Radio button that carries an Index and a DisplayName as dependency properties, so both can
    /// be bound and styled.
    /// </summary>
    public class PrefixedRadioButton : RadRadioButton
    {
        /// <summary>
        /// These fields are assigned in the static constructor, which runs before any instance can
        /// read them through GetValue.
        /// </summary>
        public static readonly DependencyProperty IndexProperty;
        public static readonly DependencyProperty DisplayNameProperty;

        public int Index
        {
            // The cast is safe because the property is registered as int with an int default.
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        public PrefixedRadioButton()
        {
        }

        /// <summary>
        /// Dependency property callbacks are static, so the affected button arrives as sender.
        /// </summary>
        private static void OnIndexChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnDisplayNameChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private void UpdateContent()
        {
        }

        private void OnMouseButton(object sender, MouseButtonEventArgs e)
        {
        }

        private void BeginEdit()
        {
        }

        private void CommitEdit(TextBox textBox)
        {
        }

        private void EndEdit()
        {
        }

        /// <summary>
        /// Registration must stay in the static constructor. Registering the same name twice for
        /// this owner type throws.
        /// </summary>
        static PrefixedRadioButton()
        {
            // The default of -1 lies outside any zero-based index, so an unset button matches no
            // selected index.
            IndexProperty = DependencyProperty.Register("Index", typeof(int), typeof(PrefixedRadioButton), new PropertyMetadata(-1, new PropertyChangedCallback(OnIndexChanged)));
            // An empty string default lets the DisplayName getter return a string without a null
            // check on first read.
            DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(PrefixedRadioButton), new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnDisplayNameChanged)));
        }
    }
}
