// Stand-in for DevExpress written for this project: DevExpress.XtraReports report object model that holds its values; no report renderer.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>Reading a name that is not there adds the parameter, so a value set on it is held.</summary>
    public class ParameterCollection : Collection<Parameter>
    {
        public Parameter this[string name]
        {
            get
            {
                var parameter = this.FirstOrDefault(p => p.Name == name);
                if (parameter == null) Add(parameter = new Parameter { Name = name });
                return parameter;
            }
        }
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XRSubreport
    {
        public XtraReport ReportSource { get; set; }
    }

    public class XRWatermark : XtraPrinting.Drawing.Watermark { }

    /// <summary>A value of the control's property bound to a data member of the row (or of the report's parameters).</summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember)
        {
            PropertyName = propertyName;
            DataSource = dataSource;
            DataMember = dataMember;
        }

        public string PropertyName { get; private set; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
    }

    public class XRBindingCollection : Collection<XRBinding>
    {
        public XRBinding Add(string propertyName, object dataSource, string dataMember)
        {
            var binding = new XRBinding(propertyName, dataSource, dataMember);
            Add(binding);
            return binding;
        }
    }

    public class XRControl
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();
    }

    public class XRLabel : XRControl { }

    public class XRControlCollection : Collection<XRControl>
    {
        public void AddRange(IEnumerable<XRControl> controls)
        {
            foreach (XRControl control in controls) Add(control);
        }
    }

    public class Band
    {
        public XRControlCollection Controls { get; } = new XRControlCollection();
    }

    public class DetailBand : Band { }

    public class ReportHeaderBand : Band { }

    /// <summary>Bands printed once for each item of the list the row holds under <see cref="DataMember"/>.</summary>
    public class DetailReportBand : Band
    {
        public string DataMember { get; set; }
        public List<Band> Bands { get; } = new List<Band>();
    }

    /// <summary>
    /// Holds bands, data source, parameters and watermark. CreateDocument draws nothing: it gives one
    /// page when the report has a band to print and its data source is not an empty list, else none.
    /// </summary>
    public class XtraReport : System.ComponentModel.Component
    {
        public List<Band> Bands { get; } = new List<Band>();
        public object DataSource { get; set; }
        public bool RequestParameters { get; set; } = true;
        public bool ShowParameters { get; set; }
        public bool DrawWatermark { get; set; }
        public XRWatermark Watermark { get; } = new XRWatermark();
        public ParameterCollection Parameters { get; } = new ParameterCollection();
        public PageList Pages { get; } = new PageList();
        public PrintingSystem PrintingSystem { get; } = new PrintingSystem();
        public ExportOptions ExportOptions { get; } = new ExportOptions();

        /// <summary>Returns a finished task, which callers may discard.</summary>
        public Task CreateDocument()
        {
            Pages.Clear();
            var rows = DataSource as IEnumerable;
            if (Bands.Count > 0 && (rows == null || rows.GetEnumerator().MoveNext())) Pages.Add(new Page());
            return Task.CompletedTask;
        }

        public void ExportToPdf(string path) { ExportPlaceholder.Write(path, "PDF"); }
        public void ExportToPdf(Stream stream) { ExportPlaceholder.Write(stream, "PDF"); }
        public void ExportToXlsx(string path, XlsxExportOptions options) { ExportPlaceholder.Write(path, "XLSX"); }
    }

    /// <summary>Opens the plain preview form; no document is drawn in it.</summary>
    public class ReportPrintTool : System.IDisposable
    {
        public ReportPrintTool(XtraReport report) { Report = report; }

        public XtraReport Report { get; private set; }
        public PrintPreviewFormEx PreviewForm { get; } = new PrintPreviewFormEx();

        public void ShowRibbonPreviewDialog() { PreviewForm.ShowDialog(); }
        public void Dispose() { PreviewForm.Dispose(); }
    }
}
