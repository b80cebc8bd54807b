using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Core.Presentation
{
    /// <summary>
    /// Printing and exporting of the screen's grid (GetTableView) and the data of its report.
    /// </summary>
    public partial class DXDockingScreen
    {
        /// <summary>
        /// The name the screen's report is registered under in the container.
        /// </summary>
        public string ReportName { get; private set; }

        /// <summary>
        /// The culture of the report and its texts; null for the program's own.
        /// </summary>
        public string CultureCode { get; set; }

        /// <summary>
        /// The title of the document the screen prints and mails.
        /// </summary>
        public string Tittle { get; set; }

        protected void SetReportName(string reportName) {
            ReportName = reportName;
        }

        /// <summary>
        /// The rows the grid shows after its filter, in its order.
        /// </summary>
        public ObservableCollection<T> GetItemsFiltered<T>(GridControl grid) {
            return new ObservableCollection<T>(grid.DataController.GetAllFilteredAndSortedRows().OfType<T>());
        }

        /// <summary>
        /// Subject of the mail that sends the document of a company (and centre, worker).
        /// </summary>
        public string GetSubjectEmail(string nif, string centro = null, string trabajador = null) {
            return string.Join(" - ", new[] { Tittle ?? DisplayName, nif, centro, trabajador }.Where(x => !string.IsNullOrEmpty(x)));
        }

        /// <summary>
        /// Body of the mail that sends the document of a company (and centre, worker).
        /// </summary>
        public string GetBodyEmail(string nif, string nombre, string centro = null, string trabajador = null) {
            return string.Join(" - ", new[] { nombre, nif, centro, trabajador }.Where(x => !string.IsNullOrEmpty(x))) + ": " + (Tittle ?? DisplayName);
        }

        /// <summary>
        /// The grid the toolbar prints and exports; null when the screen has none.
        /// </summary>
        public virtual TableView GetTableView() {
            return null;
        }

        /// <summary>
        /// Shows the preview of the screen's report (ReportName, with the rows of
        /// GetReportDataSource and the values of GetReportParameters); a screen without report
        /// prints its grid.
        /// </summary>
        public virtual void Print() {
            if (string.IsNullOrEmpty(ReportName)) {
                PrintTable(GetTableView());
                return;
            }
            var report = ContainerBootstrapper.Container.Resolve<XtraReport>(ReportName, new ParameterOverride("cultureCode", CultureCode ?? string.Empty));
            report.DataSource = GetReportDataSource();
            foreach (KeyValuePair<string, object> parameter in GetReportParameters())
                report.Parameters[parameter.Key].Value = parameter.Value;
            using (var tool = new ReportPrintTool(report))
                tool.ShowRibbonPreviewDialog();
        }

        /// <summary>
        /// Shows the print preview of the grid.
        /// </summary>
        public virtual void Print(TableView table) {
            PrintTable(table);
        }

        private void PrintTable(TableView table) {
            if (table == null) return;
            SetTableViewStyle(table);
            var link = new PrintableControlLink();
            var preview = new DocumentPreviewWindow { Title = DisplayName };
            PreviewPrint(preview, link);
            preview.ShowDialog();
        }

        public virtual void SetTableViewStyle(TableView table) {
        }

        /// <summary>
        /// Lets the screen set up the preview window and the printed page.
        /// </summary>
        public virtual void PreviewPrint(DocumentPreviewWindow preview, PrintableControlLink link) {
        }

        public virtual void Export(TableView table) {
            if ((table ?? GetTableView()) != null)
                ExportWysiwyg(ExportFormat.Xls);
        }

        /// <summary>
        /// Writes the grid as shown to a file of the format in the temporary folder and opens it.
        /// </summary>
        public void ExportWysiwyg(ExportFormat format) {
            var table = GetTableView();
            if (table == null) return;
            var path = Path.Combine(Path.GetTempPath(), GetExcelFileName(format == ExportFormat.Pdf ? ".pdf" : ".xls"));
            if (format == ExportFormat.Pdf)
                table.ExportToPdf(path);
            else
                using (var stream = File.Create(path))
                    table.ExportToXls(stream, new XlsExportOptions(TextExportMode.Value, true));
            Process.Start(path);
        }

        /// <summary>
        /// The rows of the screen's report; null when there is nothing to print.
        /// </summary>
        public virtual object GetReportDataSource() {
            return null;
        }

        public virtual Dictionary<string, object> GetReportParameters() {
            return new Dictionary<string, object>();
        }
    }
}
