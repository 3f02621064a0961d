using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Controls;
using Prism;
using System;

namespace GarteLio.Behavior
{
    /// <summary>
    /// Attached properties that show an element's help text in a status bar while the mouse is over
    /// it.
    /// </summary>
    public static class HelpSystemBehavior
    {
        // Session-level store used when ScopeName is specified; a StatusBar that gets a ScopeName
        // is stored under it. Keyed by status-bar name; persists across all windows of this type.
        private static Dictionary<string, WeakReference<StatusBar>> _globalStatusBars = new();

        /// <summary>
        /// Defaults to an empty string; each change rewires the mouse handlers on the element.
        /// </summary>
        public static readonly DependencyProperty HelpStatusProperty =
            DependencyProperty.RegisterAttached(
                "HelpStatus",
                typeof(string),
                typeof(HelpSystemBehavior),
                new UIPropertyMetadata(string.Empty, OnHelpChanged));

        // Declare as an attached property so it can be set centrally in XAML on the Window:
        //   <myBehaviors:HelpSystemBehavior.ScopeName>Window.Name</myBehaviors:HelpSystemBehavior.ScopeName>
        // It is inherited, so the window's elements and its status bar all get it.
        public static readonly DependencyProperty ScopeNameProperty =
            DependencyProperty.RegisterAttached(
                "ScopeName",
                typeof(string),
                typeof(HelpSystemBehavior),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnScopeNameChanged));

        public static string GetHelpStatus(DependencyObject obj)
        {
            return (string)obj.GetValue(HelpStatusProperty);
        }

        public static void SetHelpStatus(DependencyObject obj, string value)
        {
            obj.SetValue(HelpStatusProperty, value);
        }

        private static void OnHelpChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is not UIElement element) return;
            if (e.OldValue == e.NewValue) return;

            // Remove existing handlers if any
            element.MouseEnter -= Element_MouseEnter;
            // Removing before adding keeps exactly one handler per element however often
            // HelpStatus changes.
            element.MouseLeave -= Element_MouseLeave;

            // Add new handlers only once
            element.MouseEnter += Element_MouseEnter;
            element.MouseLeave += Element_MouseLeave;
        }
        public static string GetScopeName(DependencyObject obj) => (string)obj.GetValue(ScopeNameProperty);
        public static void SetScopeName(DependencyObject obj, string value) => obj.SetValue(ScopeNameProperty, value);

        // A status bar is stored under the ScopeName it gets, for that scope's elements and
        // ForceStatus.
        private static void OnScopeNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is StatusBar statusBar && e.NewValue is string scopeName)
                _globalStatusBars[scopeName] = new WeakReference<StatusBar>(statusBar);
        }

        private static void Element_MouseEnter(object? sender, MouseEventArgs e)
        {
            if (sender is not UIElement element) return;

            string help = GetHelpStatus(element);
            // Entering an element with no help text leaves the status text as it is, while leaving
            // always clears it.
            if (string.IsNullOrEmpty(help)) return;

            var statusBar = GetStatusBar(element);
            if (statusBar == null) return;

            var tb = statusBar.Content as TextBlock;
            if (tb is null) return;

            tb.Text = help;
        }

        private static void Element_MouseLeave(object? sender, MouseEventArgs e)
        {
            if (sender is not UIElement element) return;

            var statusBar = GetStatusBar(element);
            if (statusBar == null) return;

            var tb = statusBar.Content as TextBlock;
            if (tb is null) return;

            tb.Text = string.Empty;
        }

        private static StatusBar? GetStatusBar(object source)
        {
            if (source is null) return null;

            var element = source as UIElement;
            // ForceStatus passes the bar name as a plain string, which is used directly as the
            // scope key.
            var scopeKey = element != null ? GetScopeName(element) : source as string;

            // Centralized path: ScopeName property is set on a parent element (e.g. the window root).
            // The behavior looks up the status bar from its registered store without needing
            // to know which window it lives in — clean and decoupled.
            if (!string.IsNullOrEmpty(scopeKey))
            {
                // With a scope key there is no visual-tree fallback: an unregistered name or a
                // collected bar gives null.
                if (_globalStatusBars.TryGetValue(scopeKey, out var statusBarRef) &&
                    statusBarRef.TryGetTarget(out var sb))
                    return sb;
                return null;
            }

            // Fallback path: no ScopeName set on the control — search the visual tree.
            return element?.FindParentOrSelf<StatusBar>();
        }

        // Shows a fixed text in the status bar registered under the given name.
        public static void ForceStatus(string statusBarName, string forcedStatus)
        {
            // An empty name has no scope entry, so nothing is shown.
            if (string.IsNullOrEmpty(statusBarName)) return;

            // Look up the status bar via the registered store (same store as
            // GetStatusBar uses for the ScopeName path).
            var statusBar = GetStatusBar(statusBarName)?.Content as TextBlock;
            if (statusBar is null) return;

            // Set the forced text directly on the TextBlock.
            statusBar.Text = forcedStatus;
            // Passing the element through OnHelpChanged wires the mouse handlers on the status bar
            // itself as well.
            OnHelpChanged(statusBar, new DependencyPropertyChangedEventArgs(HelpStatusProperty,
                statusBar.GetValue(HelpStatusProperty), forcedStatus));
        }
    }

}
