/*
 * A WPF interactivity behavior that scrolls its ListBox to the selected item whenever the
 * selection changes. It subscribes on attach and unsubscribes on detach.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Threading;

namespace GarteLio
{
    public class ScrollIntoViewForListBox : System.Windows.Interactivity.Behavior<System.Windows.Controls.ListBox>
    {
        protected override void OnAttached()
        {
            base.AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
        }

        private void AssociatedObject_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listBox = this.AssociatedObject;
            if (listBox.SelectedItem != null)
            {
                listBox.ScrollIntoView(listBox.SelectedItem);
                // Scrolls a second time after a forced layout pass, queued at ContextIdle on the
                // current thread's dispatcher. The selection is checked again because it may have
                // been cleared by then.
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(delegate
                {
                    listBox.UpdateLayout();
                    if (listBox.SelectedItem != null)
                    {
                        listBox.ScrollIntoView(listBox.SelectedItem);
                    }
                }), DispatcherPriority.ContextIdle, null);
            }
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
        }
    }
}
