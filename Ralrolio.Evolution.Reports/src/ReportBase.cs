using System.Collections.Generic;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;

namespace Ralrolio.Evolution.Reports
{
    /// <summary>
    /// Base of the program's printouts. Each report is registered in the container under its class
    /// name, so callers resolve <c>Resolve&lt;ReportBase&gt;("ReciboNomina")</c>, with the culture of
    /// the texts as the <c>cultureCode</c> constructor argument. A bare <see cref="ReportBase"/> has no
    /// band, so its document has no pages: callers use it as the host into which the pages of other
    /// reports are copied before it is exported.
    /// </summary>
    public class ReportBase : XtraReport, ITransientDependency
    {
        public ReportBase(string cultureCode = "")
        {
            CultureCode = cultureCode;
        }

        public string CultureCode { get; private set; }

        /// <summary>Name of the file the report is saved under.</summary>
        public string NombreFichero { get; set; }

        public void ExportPDF(string path)
        {
            ExportToPdf(path);
        }

        /// <summary>Gives each parameter of the collection its value.</summary>
        public void SetReportParameterCollection(Dictionary<string, object> parameters)
        {
            foreach (KeyValuePair<string, object> parameter in parameters)
                Parameters[parameter.Key].Value = parameter.Value;
        }

        /// <summary>Declares the parameters the callers fill and prints them in the report header.</summary>
        protected void AddParameters(params string[] names)
        {
            var header = new ReportHeaderBand();
            foreach (string name in names)
            {
                Parameters.Add(new Parameter { Name = name, Visible = false });
                header.Controls.Add(Label(name, "Parameters." + name));
            }
            Bands.Add(header);
        }

        /// <summary>One detail row per item of the data source, a label for each field.</summary>
        protected void AddDetail(params string[] fields)
        {
            var detail = new DetailBand();
            foreach (string field in fields)
                detail.Controls.Add(Label(field, field));
            Bands.Add(detail);
        }

        /// <summary>
        /// Under each row, one line per item of the row's list <paramref name="dataMember"/>, a label
        /// for each field of the item.
        /// </summary>
        protected DetailReportBand AddDetailReport(string dataMember, params string[] fields)
        {
            return AddDetailReport(Bands, dataMember, fields);
        }

        /// <summary>
        /// The same into the bands of a detail report: under each of its items, one line per item
        /// of the item's list <paramref name="dataMember"/>.
        /// </summary>
        protected static DetailReportBand AddDetailReport(List<Band> bands, string dataMember, params string[] fields)
        {
            var detail = new DetailBand();
            foreach (string field in fields)
                detail.Controls.Add(Label(dataMember + field, field));
            var report = new DetailReportBand { DataMember = dataMember };
            report.Bands.Add(detail);
            bands.Add(report);
            return report;
        }

        private static XRLabel Label(string name, string dataMember)
        {
            var label = new XRLabel { Name = "lbl" + name };
            label.DataBindings.Add("Text", null, dataMember);
            return label;
        }
    }
}
