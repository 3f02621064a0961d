/*
 * Points every SQL data source inside a Telerik report, including any nested subreports, at the
 * connection string given to the constructor. UpdateReportSource turns a report source into an
 * editable Report. An instance source is edited in place. A URI source is loaded from a .trdp
 * package or an XML file, and an XML source is deserialized from its string; both are then wrapped
 * in a new InstanceReportSource. UpdateReportConnectionStrings walks the item tree depth-first and
 * sends each subreport's source back through UpdateReportSource, so nested reports get the same
 * string. Other source kinds come back unchanged.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

using Telerik.Reporting;
using Telerik.Reporting.XmlSerialization;

namespace GarteLio
{
    public class ReportConnectionStringManager
    {
        /// <summary>
        /// Set once in the constructor and written into every SqlDataSource found.
        /// </summary>
        readonly string _connectionString;

        public ReportConnectionStringManager(string connectionString)
        {
            _connectionString = connectionString;
        }

        public Telerik.Reporting.ReportSource UpdateReportSource(Telerik.Reporting.ReportSource sourceReportSource)
        {
            if (sourceReportSource != null)
            {
                // The `as` cast yields null for any non-instance source, so
                // ApplyReportConnectionString falls through to its URI and XML checks.
                IReportDocument reportDocument = (sourceReportSource as InstanceReportSource)?.ReportDocument;
                return ApplyReportConnectionString(reportDocument, sourceReportSource);
            }
            else
            {
                return default;
            }
        }

        ReportSource ApplyReportConnectionString(IReportDocument reportDocument, ReportSource reportSource)
        {
            // An instance report is edited in place, and the original source object reaches the
            // return at the end.
            if (reportDocument is Telerik.Reporting.Report)
            {
                Telerik.Reporting.Report report = (Report)reportDocument;
                UpdateReportConnectionStrings(report);
            }
            else if (reportSource is UriReportSource)
            {
                UriReportSource uriReportSource = (UriReportSource)reportSource;
                // The extension test ignores case, so "Sales.TRDP" is unpackaged; any other
                // extension is read as an XML report definition.
                var report = uriReportSource.Uri.EndsWith(".trdp", StringComparison.OrdinalIgnoreCase) ? UnpackageReport(uriReportSource) : LoadReport(uriReportSource);
                UpdateReportConnectionStrings(report);

                // The caller gets the loaded, edited report object as its new source, not the
                // original URI.
                var tempReportSource = new Telerik.Reporting.InstanceReportSource();
                tempReportSource.ReportDocument = report;
                return tempReportSource;
            }
            else if (reportSource is XmlReportSource)
            {
                XmlReportSource xmlReportSource = (XmlReportSource)reportSource;
                var report = LoadReport(xmlReportSource);
                UpdateReportConnectionStrings(report);

                var tempReportSource = new Telerik.Reporting.InstanceReportSource();
                tempReportSource.ReportDocument = report;
                return tempReportSource;
            }
            return reportSource;
        }

        /// <summary>
        /// Only SqlDataSource objects get the new string; other data source kinds are left as they
        /// are. Subreports are handled through UpdateReportSource, so recursion here covers both an
        /// item's children and any nested reports.
        /// </summary>
        void UpdateReportConnectionStrings(ReportItemBase reportItem)
        {
            object dataSource = null;
            if (reportItem is Telerik.Reporting.Report)
            {
                dataSource = ((Telerik.Reporting.Report)reportItem).DataSource;
            }
            else if (reportItem is DataItem)
            {
                dataSource = ((DataItem)reportItem).DataSource;
            }
            else if (reportItem is SubReport)
            {
                SubReport subReport = (SubReport)reportItem;
                // A subreport with no source stays null, because UpdateReportSource returns
                // default for null input.
                subReport.ReportSource = UpdateReportSource(subReport.ReportSource);
            }

            if (dataSource is SqlDataSource)
            {
                ((SqlDataSource)dataSource).ConnectionString = _connectionString;
            }

            if (reportItem.Items != null)
            {
                foreach (ReportItemBase item in reportItem.Items)
                {
                    UpdateReportConnectionStrings(item);
                }
            }
        }

        Telerik.Reporting.Report UnpackageReport(UriReportSource uriReportSource)
        {
            var reportPackager = new ReportPackager();
            // The Uri is opened as a file path, and the stream is disposed once the document is
            // unpackaged. The cast throws InvalidCastException if the package holds something
            // other than a Report.
            using (var stream = File.OpenRead(uriReportSource.Uri))
            {
                return (Telerik.Reporting.Report)reportPackager.UnpackageDocument(stream);
            }
        }

        Telerik.Reporting.Report LoadReport(UriReportSource uriReportSource)
        {
            var xmlSerializer = new ReportXmlSerializer();
            // XmlReader.Create resolves the Uri string itself, and the reader is disposed after
            // deserialization.
            using (var xmlReader = XmlReader.Create(uriReportSource.Uri))
            {
                return (Telerik.Reporting.Report)xmlSerializer.Deserialize(xmlReader);
            }
        }

        Telerik.Reporting.Report LoadReport(XmlReportSource xmlReportSource)
        {
            // Reads the report definition from the source's in-memory XML string, not from a file.
            var sr = new StringReader(xmlReportSource.Xml);
            var xmlSerializer = new ReportXmlSerializer();
            using (var xmlReader = XmlReader.Create(sr))
            {
                return (Telerik.Reporting.Report)xmlSerializer.Deserialize(xmlReader);
            }
        }
    }
}
