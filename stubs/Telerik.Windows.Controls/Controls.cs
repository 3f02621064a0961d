// Stands in for Telerik UI for WPF (Telerik.Windows.Controls), not served here: the Rad* controls the project's XAML
// and code use, each deriving from the nearest WPF control, with the members and events used.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsPrefix("http://schemas.telerik.com/2008/xaml/presentation", "telerik")]

namespace Telerik.Windows.Controls
{
    public class RadButton : Button { }

    public class RadRadioButton : RadioButton { }

    public class Label : System.Windows.Controls.Label { }

    public class GroupBox : System.Windows.Controls.GroupBox { }

    public class RadMenu : Menu { }

    public class RadToolBar : ToolBar { }

    public class RadProgressBar : ProgressBar { }

    public class RadListBox : ListBox { }

    public class RadImageEditor : Control { }

    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(RadBusyIndicator));

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }
    }

    public class RadWatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkContentProperty =
            DependencyProperty.Register(nameof(WatermarkContent), typeof(object), typeof(RadWatermarkTextBox));

        /// <summary>Shown while the box is empty.</summary>
        public object WatermarkContent
        {
            get => GetValue(WatermarkContentProperty);
            set => SetValue(WatermarkContentProperty, value);
        }
    }

    /// <summary>A combo box whose SelectedItems holds the chosen items (several when multiple selection is on).</summary>
    public class RadComboBox : ComboBox
    {
        private readonly ArrayList selectedItems = new ArrayList();

        public RadComboBox()
        {
            SelectionChanged += (s, e) =>
            {
                foreach (var item in e.RemovedItems) selectedItems.Remove(item);
                foreach (var item in e.AddedItems) if (!selectedItems.Contains(item)) selectedItems.Add(item);
            };
        }

        public IList SelectedItems => selectedItems;
    }

    public class RadTreeView : TreeView
    {
        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent(nameof(SelectionChanged), RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadTreeView));

        public RadTreeView()
        {
            SelectedItemChanged += (s, e) =>
            {
                var removed = e.OldValue == null ? new object[0] : new[] { e.OldValue };
                var added = e.NewValue == null ? new object[0] : new[] { e.NewValue };
                RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, removed, added));
            };
        }

        /// <summary>Raised when the selected item changes.</summary>
        public event SelectionChangedEventHandler SelectionChanged
        {
            add => AddHandler(SelectionChangedEvent, value);
            remove => RemoveHandler(SelectionChangedEvent, value);
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();
    }

    public class RadTreeViewItem : TreeViewItem
    {
        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();
    }

    public class RadSelectionChangedEventArgs : SelectionChangedEventArgs
    {
        public RadSelectionChangedEventArgs(RoutedEvent routedEvent, IList removedItems, IList addedItems)
            : base(routedEvent, removedItems, addedItems) { }
    }

    public delegate void RadSelectionChangedEventHandler(object sender, RadSelectionChangedEventArgs e);

    public class AutoGeneratingTileEventArgs : EventArgs
    {
        public object Tile { get; set; }

        public bool Cancel { get; set; }
    }

    /// <summary>A list of tiles; SelectionChanged carries RadSelectionChangedEventArgs.</summary>
    public class RadTileList : ListBox
    {
        public event EventHandler<AutoGeneratingTileEventArgs> AutoGeneratingTile;

        public new event RadSelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new RadSelectionChangedEventArgs(e.RoutedEvent, e.RemovedItems, e.AddedItems));
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            AutoGeneratingTile?.Invoke(this, new AutoGeneratingTileEventArgs { Tile = element });
        }
    }

    public class RadRibbonWindow : Window { }

    public class RadRibbonView : TabControl { }

    public class RadRibbonTab : HeaderedItemsControl { }

    public class RadRibbonGroup : HeaderedItemsControl { }

    public enum DockState
    {
        DockedLeft,
        DockedRight,
        DockedBottom
    }

    public class RadDocking : ItemsControl
    {
        public static readonly DependencyProperty DocumentHostProperty =
            DependencyProperty.Register(nameof(DocumentHost), typeof(object), typeof(RadDocking));

        /// <summary>The content shown in the middle, between the docked split containers.</summary>
        public object DocumentHost
        {
            get => GetValue(DocumentHostProperty);
            set => SetValue(DocumentHostProperty, value);
        }
    }

    public class RadSplitContainer : ItemsControl
    {
        public DockState InitialPosition { get; set; }
    }

    public class RadPaneGroup : TabControl { }

    public class RadPane : TabItem { }

    public class RadSyntaxEditor : TextBox
    {
        public RadSyntaxEditor()
        {
            TextChanged += (s, e) => DocumentContentChanged?.Invoke(this, new SyntaxEditor.Core.Text.TextContentChangedEventArgs());
        }

        public event EventHandler<SyntaxEditor.Core.Text.TextContentChangedEventArgs> DocumentContentChanged;
    }

    public class RadFilePathPicker : Control
    {
        public static readonly DependencyProperty FilePathProperty =
            DependencyProperty.Register(nameof(FilePath), typeof(string), typeof(RadFilePathPicker));

        public string FilePath
        {
            get => (string)GetValue(FilePathProperty);
            set => SetValue(FilePathProperty, value);
        }
    }

    [ContentProperty(nameof(WizardPages))]
    public class RadWizard : Control
    {
        public System.Collections.ObjectModel.ObservableCollection<WizardPage> WizardPages { get; } = new System.Collections.ObjectModel.ObservableCollection<WizardPage>();

        public event EventHandler<Wizard.WizardCompletedEventArgs> Completed;

        /// <summary>Finishes the wizard: raises Completed.</summary>
        public void Finish()
        {
            Completed?.Invoke(this, new Wizard.WizardCompletedEventArgs());
        }
    }

    public class WizardPage : ContentControl
    {
        public bool AllowFinish { get; set; }
    }

    public class GridViewDataColumn : DataGridTextColumn
    {
        /// <summary>The binding of the cells to the row item.</summary>
        public BindingBase DataMemberBinding
        {
            get => Binding;
            set => Binding = value;
        }
    }

    public enum RadMessageBoxIcon
    {
        None,
        Information,
        Question,
        Warning,
        Error
    }

    public static class RadMessageBox
    {
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, RadMessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, button, icon == RadMessageBoxIcon.None ? MessageBoxImage.None
                : icon == RadMessageBoxIcon.Information ? MessageBoxImage.Information
                : icon == RadMessageBoxIcon.Question ? MessageBoxImage.Question
                : icon == RadMessageBoxIcon.Warning ? MessageBoxImage.Warning : MessageBoxImage.Error);
        }
    }
}

namespace Telerik.Windows.Controls.Wizard
{
    public class WizardCompletedEventArgs : EventArgs { }
}

namespace Telerik.Windows.SyntaxEditor.Core.Text
{
    public class TextContentChangedEventArgs : EventArgs { }
}

namespace Telerik.Windows.Media.Imaging
{
    /// <summary>Stands in for Telerik's RadBitmap: a bitmap decoded from a stream.</summary>
    public class RadBitmap
    {
        public RadBitmap(System.IO.Stream stream)
        {
            Bitmap = System.Windows.Media.Imaging.BitmapFrame.Create(stream, System.Windows.Media.Imaging.BitmapCreateOptions.None, System.Windows.Media.Imaging.BitmapCacheOption.OnLoad);
        }

        public System.Windows.Media.Imaging.BitmapSource Bitmap { get; }

        public int Width => Bitmap.PixelWidth;

        public int Height => Bitmap.PixelHeight;
    }
}
