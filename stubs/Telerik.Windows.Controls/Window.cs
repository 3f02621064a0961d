// Stands in for Telerik UI for WPF's RadWindow (Telerik.Windows.Controls), not served here: a Window with a Header,
// a bool OnClosing() that may keep it open, and Closed/PreviewClosed events carrying Telerik's event args.
using System;
using System.ComponentModel;
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class WindowClosedEventArgs : EventArgs
    {
        public bool? DialogResult { get; set; }
    }

    public class WindowPreviewClosedEventArgs : EventArgs
    {
        public bool? Cancel { get; set; }

        public bool? DialogResult { get; set; }
    }

    public class RadWindow : Window
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(RadWindow), new PropertyMetadata(null, (d, e) => ((Window)d).Title = e.NewValue?.ToString()));

        /// <summary>The window's caption (shown as its Title).</summary>
        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public event EventHandler<WindowPreviewClosedEventArgs> PreviewClosed;

        public new event EventHandler<WindowClosedEventArgs> Closed;

        /// <summary>Asked before the window closes; returning false keeps it open.</summary>
        protected virtual bool OnClosing() => true;

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            var preview = new WindowPreviewClosedEventArgs { DialogResult = DialogResultOrNull() };
            PreviewClosed?.Invoke(this, preview);
            if (preview.Cancel == true || !OnClosing()) e.Cancel = true;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            Closed?.Invoke(this, new WindowClosedEventArgs { DialogResult = DialogResultOrNull() });
        }

        private bool? DialogResultOrNull()
        {
            try { return DialogResult; }
            catch (InvalidOperationException) { return null; }
        }
    }
}
