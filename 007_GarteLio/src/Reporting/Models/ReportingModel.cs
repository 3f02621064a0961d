using System;
using System.Collections.ObjectModel;
using FenreLor;
using PelleVio;
using static PelleVio.FileHelper;
using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System.IO;
using Telerik.Reporting;

namespace Reporting.Models
{
    /// <summary>
    /// Holds the report folder tree, the selected report and the report source built for it, along
    /// with the progress values shown while the report is prepared.
    /// </summary>
    public class ReportingModel : BindableBase
    {
        string reportsFolder;

        public ObservableCollection<TreeNode<DirItem>> Tree { get; private set; }

        TreeNode<DirItem> selectedReport;
        public TreeNode<DirItem> SelectedReport
        {
            get { return selectedReport; }
            set
            {
                // The path is updated only when the selection actually changes to a non-null node.
                // Clearing the selection keeps the last path and report source.
                if (this.SetProperty(ref this.selectedReport, value))
                {
                    if (value != null)
                    {
                        SelectedReportPath = value.Data.fullPath;
                    }
                }
            }
        }

        string selectedReportPath;
        public string SelectedReportPath
        {
            get { return selectedReportPath; }
            // Every assignment rebuilds ReportSource, even when the path is the same as before.
            set
            {
                selectedReportPath = value;
                ReportSource = buildReportSource(value);
            }
        }

        private ReportSource reportSource;

        public ReportSource ReportSource
        {
            get { return reportSource; }
            private set { SetProperty(ref reportSource, value); }
        }

        public ReportingModel(ConnectionParameters connectionParameters)
            : this()
        {
        }

        /// <summary>
        /// The reports are the report files under the program's Reports folder.
        /// </summary>
        public ReportingModel()
        {
            reportsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");
        }

        /// <summary>
        /// Fills the report tree, as BuildReportTree does.
        /// </summary>
        public void PopulateReports()
        {
            BuildReportTree();
        }

        decimal itemPriceStart;
        /// <summary>
        /// The lower item price bound that the scheduled tasks take over.
        /// </summary>
        public decimal ItemPriceStart
        {
            get { return itemPriceStart; }
            set { SetProperty(ref itemPriceStart, value); }
        }

        decimal itemPriceEnd;
        public decimal ItemPriceEnd
        {
            get { return itemPriceEnd; }
            set { SetProperty(ref itemPriceEnd, value); }
        }

        int progress;
        public int Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Starts at 0 until a maximum is set.
        /// </summary>
        int progressMaximum = 0;
        public int ProgressMaximum
        {
            get { return progressMaximum; }
            set
            {
                progressMaximum = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// One node per sub-folder and report file (.trdp, .trdx) of the reports folder; no
        /// folder gives no reports.
        /// </summary>
        public void BuildReportTree()
        {
            Tree = new ObservableCollection<TreeNode<DirItem>>();
            if (Directory.Exists(reportsFolder))
            {
                using (var fileHelper = new FileHelper())
                    foreach (TreeNode<DirItem> node in fileHelper.BuildDirectoryTree(reportsFolder, "*.trd?").Children)
                        Tree.Add(node);
            }
            RaisePropertyChanged(nameof(Tree));
        }

        /// <summary>
        /// A report file is handed to the viewer by its path; a folder has no report.
        /// </summary>
        ReportSource buildReportSource(string path)
        {
            return File.Exists(path) ? new UriReportSource { Uri = path } : null;
        }
    }
}
