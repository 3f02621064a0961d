/*
 * Lets the user pick one name from a list in a modal dialog built entirely in code.
 * SelectRecording fills a FieldRecordingSelectorWindow through SetItems, attaches it to the active
 * window or the main window when an application is running, and returns the Selected name only
 * when the dialog closes with a true result, otherwise null. The window sets DialogResult to true
 * from the Open button or a double-click, but only when an item is selected; Cancel closes it
 * without a result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ObtaNor.GarteLio.Calibration.UI
{
    public static class FieldRecordingSelector
    {
        public static string SelectRecording(List<string> names, string initial)
        {
            var dlg = new FieldRecordingSelectorWindow();
            dlg.SetItems(names, initial);

            // Ensure modal; set owner if one is available & active
            if (Application.Current != null)
            {
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Prefers whichever window is active and falls back to MainWindow; the check below
                // keeps the dialog from becoming its own owner.
                var owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive)
                           ?? Application.Current.MainWindow;
                if (owner != null && owner != dlg) dlg.Owner = owner;
            }

            // ShowDialog gives false or null when the dialog is closed by Cancel or the title bar,
            // and both cases return null here.
            return dlg.ShowDialog() == true ? dlg.Selected : null;
        }
    }

    public class FieldRecordingSelectorWindow : Window
    {
        private ListBox _list;

        public FieldRecordingSelectorWindow()
        {
            Title = "Select Field Recording";
            Width = 420; Height = 520;                     // ← explicit size
            SizeToContent = SizeToContent.Manual;          // ← don't auto-size
            ResizeMode = ResizeMode.CanResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            MinWidth = 360; MinHeight = 420;


            var root = new DockPanel { Margin = new Thickness(12) };
            var header = new TextBlock { Text = "Pick a recording to load", FontWeight = FontWeights.Bold, Margin = new Thickness(0, 0, 0, 8) };
            DockPanel.SetDock(header, Dock.Top);
            root.Children.Add(header);

            _list = new ListBox { MinWidth = 360, MinHeight = 240 };
            // With nothing selected a double-click does nothing, so the dialog can't close as
            // accepted with no pick.
            _list.MouseDoubleClick += (s, e) => { if (_list.SelectedItem != null) { DialogResult = true; Close(); } };
            root.Children.Add(_list);

            var buttons = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(0, 10, 0, 0)
            };
            DockPanel.SetDock(buttons, Dock.Bottom);

            var ok = new Button { Content = "Open", Width = 90, Margin = new Thickness(0,0,8,0), IsDefault = true };
            ok.Click += (s, e) => { if (_list.SelectedItem != null) { DialogResult = true; Close(); } };
            var cancel = new Button { Content = "Cancel", Width = 90, IsCancel = true };

            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            // Docked ahead of the list, so the list, as the last child, fills what is left.
            root.Children.Insert(1, buttons);

            Content = root;
        }

        public void SetItems(IEnumerable<string> items, string initiallySelected)
        {
            _list.ItemsSource = items;
            // A blank or whitespace initial name skips preselection, leaving the list with nothing
            // selected.
            if (!string.IsNullOrWhiteSpace(initiallySelected)) _list.SelectedItem = initiallySelected;
        }

        public string Selected => _list.SelectedItem as string;
    }
}
