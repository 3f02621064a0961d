// Stands in for Telerik UI for WPF's RadGridView (Telerik.Windows.Controls.GridView), not served here: a DataGrid
// raising Telerik's SelectedCellsChanged, BeginningEdit and RowEditEnded events.
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class RadGridView : DataGrid
    {
        public RadGridView()
        {
            base.SelectedCellsChanged += (s, e) => SelectedCellsChanged?.Invoke(this, new GridViewSelectedCellsChangedEventArgs());
            base.BeginningEdit += (s, e) =>
            {
                var args = new GridViewBeginningEditRoutedEventArgs { Row = e.Row, Column = e.Column };
                BeginningEdit?.Invoke(this, args);
                e.Cancel = args.Cancel;
            };
            RowEditEnding += (s, e) =>
            {
                var row = e.Row;
                Dispatcher.BeginInvoke(new Action(() => RowEditEnded?.Invoke(this, new GridViewRowEditEndedEventArgs { Row = row })));
            };
        }

        public Visibility RowIndicatorVisibility { get; set; }

        public bool ShowGroupPanel { get; set; }

        public new event EventHandler<GridViewSelectedCellsChangedEventArgs> SelectedCellsChanged;

        public new event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;

        public event EventHandler<GridViewRowEditEndedEventArgs> RowEditEnded;
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewSelectedCellsChangedEventArgs : EventArgs { }

    public class GridViewBeginningEditRoutedEventArgs : EventArgs
    {
        public DataGridRow Row { get; set; }

        public DataGridColumn Column { get; set; }

        public bool Cancel { get; set; }
    }

    public class GridViewRowEditEndedEventArgs : EventArgs
    {
        public DataGridRow Row { get; set; }
    }
}
