/*
 * Shows a report layout stored in the database in ReportViewer1, or a file-based default report.
 * LoadLayout remembers the last layout ID and skips all work when it is called again with the same
 * ID.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


using Telerik.Reporting;
using Telerik.ReportViewer;
using Telerik.ReportViewer.Wpf;
using Telerik.ReportViewer.Common;
using GarteLio.GallevanDatabase;

namespace GarteLio
{
    /// <summary>
    /// Interaction logic for ReportViewerWindow.xaml
    /// </summary>
    public partial class ReportViewerWindow : Window
    {
        /// <summary>
        /// Starts as Guid.Empty, so a first call with Guid.Empty loads nothing.
        /// </summary>
        Guid _ActiveLayoutID;

        public ReportViewerWindow()
        {
            this.InitializeComponent();
        }

        public void LoadLayout(GallevanDBDataContext database, Guid layoutID, string name = "JobSheetList.trdp")
        {
            // if layout has changed
            if (_ActiveLayoutID != layoutID)
            {
                // The ID is recorded before the lookup. If the row is missing, the fallback report
                // is shown and a repeat call with the same ID does not query again.
                _ActiveLayoutID = layoutID;

                // A null IsDeleted counts as not deleted.
                var layout = database.ReportLayouts.FirstOrDefault(c => c.ID == _ActiveLayoutID && !(c.IsDeleted ?? false));

                if (layout != null && layout.Layout != null)
                {
                    // handle custom report layouts
                    if (layout.ID != new Guid("228D6436-AE8C-442D-B007-210A72B54869"))
                    {
                        var reportSource = new Telerik.Reporting.XmlReportSource { Xml = layout.Layout };
                        ReportViewer1.ReportSource = reportSource;
                    }
                    else
                    {
                        ReportViewer1.ReportSource = LoadDefaultReport(name);
                    }
                }
                else
                {
                    // With no row or no stored XML, the report file named by the caller is shown
                    // (JobSheetList.trdp by default).
                    ReportViewer1.ReportSource = LoadDefaultReport(name);
                }
            }
        }

        private Telerik.Reporting.ReportSource LoadDefaultReport(string reportFile)
        {
            return new Telerik.Reporting.UriReportSource() { Uri = reportFile };
        }

        private void ReportViewer1_RenderingBegin(object sender, Telerik.ReportViewer.Common.RenderingBeginEventArgs e)
        {
        }
    }
}
