// Stands in for the Telerik Reporting WPF viewer (Telerik.ReportViewer.Wpf), not served here: a control that holds a
// report source and raises RenderingBegin when the source is set. It renders nothing.
using System;
using System.Windows.Controls;

namespace Telerik.ReportViewer.Common
{
    public class RenderingBeginEventArgs : EventArgs { }
}

namespace Telerik.ReportViewer.Wpf
{
    public class ReportViewer : Control
    {
        private Telerik.Reporting.ReportSource reportSource;

        public Telerik.Reporting.ReportSource ReportSource
        {
            get => reportSource;
            set
            {
                reportSource = value;
                if (value != null) RenderingBegin?.Invoke(this, new Common.RenderingBeginEventArgs());
            }
        }

        public event EventHandler<Common.RenderingBeginEventArgs> RenderingBegin;
    }
}
