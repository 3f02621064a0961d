// Stands in for Telerik Reporting (Telerik.Reporting), not served here: report sources with their parameters, the report
// item tree with its data sources, and the loaders. No report engine comes with it: the loaders refuse every file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Telerik.Reporting
{
    public class Parameter
    {
        public Parameter() { }

        public Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ParameterCollection : List<Parameter> { }

    public abstract class ReportSource
    {
        public ParameterCollection Parameters { get; } = new ParameterCollection();
    }

    public class UriReportSource : ReportSource
    {
        public string Uri { get; set; }
    }

    public class XmlReportSource : ReportSource
    {
        public string Xml { get; set; }
    }

    public class InstanceReportSource : ReportSource
    {
        public IReportDocument ReportDocument { get; set; }
    }

    public interface IReportDocument { }

    public class ReportItemBase
    {
        public List<ReportItemBase> Items { get; } = new List<ReportItemBase>();
    }

    public class DataItem : ReportItemBase
    {
        public object DataSource { get; set; }
    }

    public class Report : DataItem, IReportDocument { }

    public class SubReport : ReportItemBase
    {
        public ReportSource ReportSource { get; set; }
    }

    public class SqlDataSource
    {
        public string ConnectionString { get; set; }
    }

    /// <summary>Reads report packages (.trdp). The format belongs to the missing engine: every read is refused.</summary>
    public class ReportPackager
    {
        public IReportDocument UnpackageDocument(Stream stream)
        {
            throw new NotSupportedException("Telerik Reporting is not available: report packages cannot be read.");
        }
    }
}

namespace Telerik.Reporting.XmlSerialization
{
    /// <summary>Reads report definitions (.trdx). The format belongs to the missing engine: every read is refused.</summary>
    public class ReportXmlSerializer
    {
        public object Deserialize(XmlReader reader)
        {
            throw new NotSupportedException("Telerik Reporting is not available: report definitions cannot be read.");
        }
    }
}
