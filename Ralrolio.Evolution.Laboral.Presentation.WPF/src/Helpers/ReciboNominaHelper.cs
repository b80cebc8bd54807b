/*
 * Builds payroll receipt reports and their companion letters, shows them in a print preview, and
 * writes them as PDF files into a folder tree per company, year and month. Almost every method
 * starts from an empty ReportBase, creates its document, and appends the pages of smaller reports
 * to it. Each small report is resolved from the Unity container by a template name and a
 * cultureCode override, given a DataSource, and rendered. Settlement receipts, settlement letters,
 * contract-end notices and dismissal letters come from ReciboFiniquitoHelper. The file-export path
 * merges a payroll with the same month's payrolls and liquidations through INominasService before
 * rendering, and reports back only the paths whose files exist after export.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Application.Dto.Configuracion;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
    using Ralrolio.Evolution.Reports;
    using Caliburn.Micro;
    using Unity;
    using Unity.Resolution;

    /// <summary>
    /// Holds no state, so each call builds its reports from scratch; instances can be created
    /// wherever they are needed.
    /// </summary>
    public class ReciboNominaHelper
    {
        /// <summary>
        /// Renders every simulated payroll with the template that matches its receipt type, marks
        /// each one with the simulation watermark, and places each payroll's settlement receipt
        /// pages right after that payroll's own pages.
        /// </summary>
        public ReportBase CreateReportSimulacion(IList<NominaDto> NominasSimuladas, string cultureCode = "")
        {
            // Empty container whose document is created before anything is added; each rendered
            // receipt's pages are appended to it in list order.
            var report = new ReportBase();
            report.CreateDocument();

            foreach (var nomina in NominasSimuladas)
            {
                // Null entries are skipped without error, so a list with gaps still produces a
                // report from the remaining payrolls.
                if (nomina != null)
                {
                    ReportBase reportNomina;
                    // Type-to-template mapping: Estandar gives "ReciboNomina", Confidencial gives
                    // "ReciboNominaConfidencial", Oficial2, Oficial3, EuskeraCastellano and
                    // OficialJaltaTo each have their own template, and any other type,
                    // ReciboOficial1 included, gives "ReciboNominaOficial".
                    if (nomina.TipoReciboNomina == TipoReciboNominaEnum.ReciboEstandar)
                    {
                        reportNomina = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNomina", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    }
                    else if (nomina.TipoReciboNomina == TipoReciboNominaEnum.ReciboConfidencial)
                    {
                        reportNomina = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaConfidencial", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    }
                    else if (nomina.TipoReciboNomina == TipoReciboNominaEnum.ReciboOficial2)
                    {
                        reportNomina = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2", new ParameterOverride("cultureCode", cultureCode.Safe()));
                        // The Oficial2 template gets its "LiquidoVisibility" parameter set to the
                        // string "false" before rendering; this happens in every place in this
                        // class that resolves that template.
                        reportNomina.Parameters["LiquidoVisibility"].Value = "false";
                    }
                    else if (nomina.TipoReciboNomina == TipoReciboNominaEnum.ReciboOficial3)
                    {
                        reportNomina = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial3", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    }
                    else if (nomina.TipoReciboNomina == TipoReciboNominaEnum.ReciboEuskeraCastellano)
                    {
                        reportNomina = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaEuskera", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    }
                    else if (nomina.TipoReciboNomina == TipoReciboNominaEnum.ReciboOficialJaltaTo)
                    {
                        reportNomina = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2JaltaTo", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    }
                    else
                    {
                        reportNomina = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    }

                    // Each payroll is rendered alone, as a one-item DataSource, so every receipt
                    // starts on its own pages.
                    reportNomina.DataSource = new List<NominaDto> { nomina };
                    // The receipt has to be rendered before its pages are copied; the watermark
                    // call after it also needs the final page count to build its range.
                    reportNomina.CreateDocument();
                    MarcaDeAguaEnReport(reportNomina);
                    report.Pages.AddRange(reportNomina.Pages);
                    // The receipt's watermark is set on the last page added, which is the last
                    // page of this receipt inside the combined report.
                    report.Pages[report.Pages.Count - 1].AssignWatermark(reportNomina.Watermark);

                    // A settlement receipt, when there is one, follows its payroll directly, and
                    // every report the finiquito helper returns gets the same simulation
                    // watermark.
                    if (nomina.ReciboFiniquito != null)
                    {
                        ReciboFiniquitoHelper finiquitoHelper = new ReciboFiniquitoHelper();
                        foreach (var reportFiniquito in finiquitoHelper.GetReciboFiniquito(nomina, nomina.ReciboFiniquito, string.Empty, cultureCode))
                        {
                            MarcaDeAguaEnReport(reportFiniquito);
                            report.Pages.AddRange(reportFiniquito.Pages);
                        }
                    }
                }
            }

            // The whole combined report is watermarked last, when all pages are in place. Two
            // receipts of two pages each plus a one-page settlement receipt give the range "1-5".
            MarcaDeAguaEnReport(report);
            return report;
        }

        /// <summary>
        /// Creates a standalone XRWatermark with the simulation text and copies it into the
        /// report's PrintingSystem watermark. Only VerTodosLosRecibos uses it. The pages must
        /// already exist, because the page range is taken from the current count.
        /// </summary>
        private void MarcaDeAgua(ReportBase report)
        {
            DevExpress.XtraReports.UI.XRWatermark watermark = new DevExpress.XtraReports.UI.XRWatermark();
            watermark.Text = Presentation.WPF.Resources.Labels.SimulacionMayusc;
            watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
            // Keeps the font family of the report's current watermark and only changes the size to
            // 60.
            watermark.Font = new System.Drawing.Font(report.Watermark.Font.FontFamily, 60);
            watermark.ForeColor = System.Drawing.Color.DodgerBlue;
            watermark.TextTransparency = 200;
            watermark.ShowBehind = false;
            // Range covers pages 1 to the current count, so pages added after this call fall
            // outside it.
            watermark.PageRange = $"1-{report.Pages.Count}";

            report.DrawWatermark = true;
            report.PrintingSystem.Watermark.CopyFrom(watermark);
        }

        /// <summary>
        /// Sets the simulation watermark on the report's own Watermark object rather than on the
        /// printing system. Like MarcaDeAgua, it reads the page count when it is called, so it must
        /// run after the report is rendered or its pages are appended.
        /// </summary>
        private static void MarcaDeAguaEnReport(ReportBase report)
        {
            report.DrawWatermark = true;
            report.Watermark.Text = Presentation.WPF.Resources.Labels.SimulacionMayusc;
            report.Watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
            report.Watermark.Font = new System.Drawing.Font(report.Watermark.Font.FontFamily, 60);
            report.Watermark.ForeColor = System.Drawing.Color.DodgerBlue;
            report.Watermark.TextTransparency = 200;
            report.Watermark.ShowBehind = false;
            report.Watermark.PageRange = $"1-{report.Pages.Count}";
        }

        /// <summary>
        /// Shows every payroll in a modal ribbon preview, each rendered with its own template
        /// through GetReportNomina. The print tool is disposed when the dialog closes.
        /// </summary>
        public void VerReciboNominaReport(IList<NominaDto> sueldos, string cultureCode = null)
        {
            using (DevExpress.XtraReports.UI.ReportPrintTool pt = new DevExpress.XtraReports.UI.ReportPrintTool(GetReportNomina(sueldos, cultureCode)))
            {
                ((DevExpress.XtraPrinting.Preview.PrintPreviewFormEx)pt.PreviewForm).SaveState = false;
                pt.PreviewForm.StartPosition = FormStartPosition.CenterScreen;
                pt.ShowRibbonPreviewDialog();
            }
        }

        public void VerReciboFiniquitoReport(NominaDto nomina, NominaDto finiquito, string cultureCode = null)
        {
            // Same preview flow as VerReciboNominaReport, but the content is only the settlement
            // receipt pages built from nomina and finiquito.
            using (DevExpress.XtraReports.UI.ReportPrintTool pt = new DevExpress.XtraReports.UI.ReportPrintTool(GetReportReciboFiniquito(nomina, finiquito, cultureCode)))
            {
                ((DevExpress.XtraPrinting.Preview.PrintPreviewFormEx)pt.PreviewForm).SaveState = false;
                pt.PreviewForm.StartPosition = FormStartPosition.CenterScreen;
                pt.ShowRibbonPreviewDialog();
            }
        }

        /// <summary>
        /// Previews the payroll, its separate extra-pay and settlement receipts, and the settlement
        /// letter when the settlement is not separate. The watermark is optional and is applied
        /// after the report is assembled, so its range covers every page.
        /// </summary>
        public void VerTodosLosRecibos(NominaDto nomina, bool conMarcaDeAgua = false, string cultureCode = null)
        {
            var report = GetReportTodosLosRecibos(nomina, cultureCode);
            if (conMarcaDeAgua)
            {
                MarcaDeAgua(report);
            }
            using (DevExpress.XtraReports.UI.ReportPrintTool pt = new DevExpress.XtraReports.UI.ReportPrintTool(report))
            {
                ((DevExpress.XtraPrinting.Preview.PrintPreviewFormEx)pt.PreviewForm).SaveState = false;
                pt.PreviewForm.StartPosition = FormStartPosition.CenterScreen;
                pt.ShowRibbonPreviewDialog();
            }
        }

        /// <summary>
        /// Page order: the optional end-of-contract notice, then the settlement letter, both taken
        /// from the last payroll in the list, then each payroll's receipts. The list must not be
        /// empty when incluirFinContrato is set, because the notice reads the worker and ficha ids
        /// from the last item.
        /// </summary>
        public ReportBase GetReportNotificacionFinContratoFiniquitoNomina(IList<NominaDto> nominas, bool incluirFinContrato = false, string cultureCode = null)
        {
            var reportBase = new ReportBase();
            reportBase.CreateDocument();

            if (incluirFinContrato)
            {
                this.IncluirNotificacionFinContratoToReport(nominas.LastOrDefault(), reportBase, cultureCode);
            }

            // The letter is added only when the last payroll has a settlement that is not marked
            // as a separate receipt; a separate settlement appears instead as a full receipt after
            // its payroll.
            this.IncluirCartaFiniquitoToReport(nominas.LastOrDefault(), reportBase, cultureCode);

            foreach (var nomina in nominas)
            {
                this.IncluirSueldosToReport(nomina, reportBase, cultureCode);
            }

            return reportBase;
        }

        /// <summary>
        /// Page order: the dismissal letter when cartaCese has text, then the settlement letter,
        /// then the payroll receipts. A null or empty cartaCese simply leaves the dismissal letter
        /// out.
        /// </summary>
        public ReportBase GetReportCeseCartaFiniquitoNomina(NominaDto nomina, string cartaCese = null, string cultureCode = null)
        {
            var reportBase = new ReportBase();
            reportBase.CreateDocument();

            if (!string.IsNullOrEmpty(cartaCese))
            {
                this.IncluirCeseToReport(nomina, cartaCese, reportBase, cultureCode);
            }

            this.IncluirCartaFiniquitoToReport(nomina, reportBase, cultureCode);
            this.IncluirSueldosToReport(nomina, reportBase, cultureCode);

            return reportBase;
        }

        /// <summary>
        /// Unlike the two composers above, the payroll receipts come first here and the settlement
        /// letter last.
        /// </summary>
        public ReportBase GetReportTodosLosRecibos(NominaDto nomina, string cultureCode = null)
        {
            var reportBase = new ReportBase();
            reportBase.CreateDocument();

            this.IncluirSueldosToReport(nomina, reportBase, cultureCode);
            this.IncluirCartaFiniquitoToReport(nomina, reportBase, cultureCode);

            return reportBase;
        }

        /// <summary>
        /// A null payroll or a missing settlement adds nothing. A settlement flagged ReciboSeparado
        /// is also skipped here, because IncluirSueldosToReport prints it as its own receipt.
        /// </summary>
        private void IncluirCartaFiniquitoToReport(NominaDto nomina, ReportBase reportBase, string cultureCode = null)
        {
            if (nomina != null && nomina.ReciboFiniquito != null && !nomina.ReciboFiniquito.ReciboSeparado)
            {                
                var cartaReport = this.GetSoloCartaFiniquito(nomina, nomina.ReciboFiniquito, cultureCode);
                reportBase.Pages.AddRange(cartaReport.Pages);
            }
        }

        /// <summary>
        /// Requires a non-null payroll; only its worker id and ficha id are passed on to build the
        /// notice.
        /// </summary>
        private void IncluirNotificacionFinContratoToReport(NominaDto nomina, ReportBase reportBase, string cultureCode = null)
        {                     
            var cartaReport = this.GetNotificacionFinContrato(nomina.IdTrabajador, nomina.IdFicha, cultureCode);
            reportBase.Pages.AddRange(cartaReport.Pages);            
        }

        /// <summary>
        /// Passes the dismissal letter text through with the worker and ficha ids; the caller
        /// decides whether the text is empty.
        /// </summary>
        private void IncluirCeseToReport(NominaDto nomina, string cartaCese, ReportBase reportBase, string cultureCode = null)
        {            
            var cartaReport = this.GetComunicacionCese(nomina.IdTrabajador, nomina.IdFicha, cartaCese, cultureCode);
            reportBase.Pages.AddRange(cartaReport.Pages);
           
        }

        /// <summary>
        /// Appends, in order, the payroll's own receipt, then only those extra-pay receipts flagged
        /// ReciboSeparado, then the settlement receipt when it is flagged ReciboSeparado. Extra-pay
        /// receipts without the flag are not added here.
        /// </summary>
        private void IncluirSueldosToReport(NominaDto nomina, ReportBase reportBase, string cultureCode = null)
        {            
            var sueldoReport = this.GetReportNomina(new List<NominaDto> { nomina }, cultureCode);
            reportBase.Pages.AddRange(sueldoReport.Pages);

            ////Si hay recibos de pagas extra, y se requiere facilitarlas en recibo separado, se incluirán al final de las nóminas:
            if (nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra.Count > 0)
            {
                if (nomina != null && nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra.Any(r => r.ReciboSeparado))
                {
                    // All the separate extra-pay receipts are rendered by one GetReportNomina
                    // call, so each one still gets the template of its own receipt type.
                    var sueldosPagasExtra = nomina.RecibosPagaExtra.Where(r => r.ReciboSeparado).ToList();
                    var sueldoPaga = this.GetReportNomina(sueldosPagasExtra, cultureCode);
                    reportBase.Pages.AddRange(sueldoPaga.Pages);
                }
            }

            if (nomina.ReciboFiniquito != null && nomina.ReciboFiniquito.ReciboSeparado)
            {
                var finiquitoReport = this.GetReportReciboFiniquito(nomina, nomina.ReciboFiniquito, cultureCode);
                reportBase.Pages.AddRange(finiquitoReport.Pages);
            }
        }

        /// <summary>
        /// Picks one template for the whole list from the type of its first item, so a mixed list
        /// such as [Oficial3, Estandar] is bound entirely to "ReciboNominaOficial3". A null or
        /// empty list gets "ReciboNomina". The report is not rendered here; the caller must create
        /// its document.
        /// </summary>
        public ReportBase GetReciboFromSueldos(IList<NominaDto> sueldos, string cultureCode = "")
        {
            ReportBase report;
            if (sueldos == null || sueldos.Count == 0 || sueldos[0].TipoReciboNomina == TipoReciboNominaEnum.ReciboEstandar)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNomina", new ParameterOverride("cultureCode", cultureCode.Safe()));
            }
            else if (sueldos == null || sueldos.Count == 0 || sueldos[0].TipoReciboNomina == TipoReciboNominaEnum.ReciboConfidencial)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaConfidencial", new ParameterOverride("cultureCode", cultureCode.Safe()));
            }
            else if (sueldos == null || sueldos.Count == 0 || sueldos[0].TipoReciboNomina == TipoReciboNominaEnum.ReciboOficial2)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2", new ParameterOverride("cultureCode", cultureCode.Safe()));
                report.Parameters["LiquidoVisibility"].Value = "false";
            }
            else if (sueldos == null || sueldos.Count == 0 || sueldos[0].TipoReciboNomina == TipoReciboNominaEnum.ReciboOficial3)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial3", new ParameterOverride("cultureCode", cultureCode.Safe()));
            }
            else if (sueldos == null || sueldos.Count == 0 || sueldos[0].TipoReciboNomina == TipoReciboNominaEnum.ReciboEuskeraCastellano)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaEuskera", new ParameterOverride("cultureCode", cultureCode.Safe()));
            }
            else if (sueldos == null || sueldos.Count == 0 || sueldos[0].TipoReciboNomina == TipoReciboNominaEnum.ReciboOficialJaltaTo)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2JaltaTo", new ParameterOverride("cultureCode", cultureCode.Safe()));
            }
            else
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial", new ParameterOverride("cultureCode", cultureCode.Safe()));
            }
             
            // The whole list becomes the DataSource, unlike GetReportSueldo's callers, which
            // render one payroll at a time.
            report.DataSource = sueldos;

            return report;
        }

        /// <summary>
        /// Renders each payroll separately with the template for its own type and concatenates the
        /// pages. For [Estandar, Oficial2] the result is "ReciboNomina" pages followed by
        /// "ReciboNominaOficial2" pages. Items must be non-null, because each item's type is read.
        /// </summary>
        public ReportBase GetReportNomina(IList<NominaDto> sueldos, string cultureCode = null)
        {
            var report = new ReportBase();
            report.CreateDocument();
            ////Por cada nomina, generar el correspondiente informe y añadirlo
            foreach (var sueldo in sueldos)
            {
                var sueldosTemp = new List<NominaDto>();
                sueldosTemp.Add(sueldo);
                var reportTemp = GetReportSueldo(sueldo.TipoReciboNomina, sueldosTemp, cultureCode);
                report.Pages.AddRange(reportTemp.Pages);
            }

            return report;
        }

        /// <summary>
        /// Resolves the template for tipoRecibo, binds the given payrolls and renders the report,
        /// so the returned report's pages can be copied at once.
        /// </summary>
        private static ReportBase GetReportSueldo(TipoReciboNominaEnum tipoRecibo, IList<NominaDto> sueldos, string cultureCode = "")
        {
            ReportBase report;

            // ReciboOficial1 maps to "ReciboNominaOficial", and any unlisted type falls back to
            // "ReciboNomina". CreateReportSimulacion falls back to "ReciboNominaOficial" instead,
            // so the two mappings differ for unlisted types.
            switch (tipoRecibo)
            {
                case TipoReciboNominaEnum.ReciboEstandar:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNomina", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;

                case TipoReciboNominaEnum.ReciboConfidencial:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaConfidencial", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;

                case TipoReciboNominaEnum.ReciboOficial1:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;

                case TipoReciboNominaEnum.ReciboOficial2:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    report.Parameters["LiquidoVisibility"].Value = "false";
                    break;

                case TipoReciboNominaEnum.ReciboOficial3:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial3", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;

                case TipoReciboNominaEnum.ReciboEuskeraCastellano:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaEuskera");
                    break;
                case TipoReciboNominaEnum.ReciboOficialJaltaTo:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2JaltaTo", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;
                default:
                    report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNomina", new ParameterOverride("cultureCode", cultureCode.Safe()));
                    break;
            }

            // Rendering happens after the DataSource and any parameters are set, so both take
            // effect in the pages.
            report.DataSource = sueldos;

            report.CreateDocument();

            return report;
        }

        /// <summary>
        /// Gathers the pages of every report the finiquito helper produces for this payroll and
        /// settlement into one report, keeping their order.
        /// </summary>
        public ReportBase GetReportReciboFiniquito(NominaDto nomina, NominaDto finiquito, string cultureCode = null)
        {
            var report = new ReportBase();
            report.CreateDocument();

            //// Crear informe recibado del finiquito
            ReciboFiniquitoHelper finiquitoHelper = new ReciboFiniquitoHelper();
            foreach (var r in finiquitoHelper.GetReciboFiniquito(nomina, finiquito, string.Empty, cultureCode))
            {
                report.Pages.AddRange(r.Pages);
            }

            return report;
        }

        /// <summary>
        /// Builds the letter from nomina.ReciboFiniquito, so nomina must be non-null. The pages are
        /// copied into a fresh report of their own.
        /// </summary>
        public ReportBase GetSoloCartaFiniquito(NominaDto nomina, NominaDto finiquito, string cultureCode=null)
        {
            var report = new ReportBase();
            report.CreateDocument();

            //// Crear informe recibado del finiquito
            ReciboFiniquitoHelper finiquitoHelper = new ReciboFiniquitoHelper();
            var finiquitoReportBase = finiquitoHelper.GetCartaFiniquito(nomina, nomina.ReciboFiniquito, true, cultureCode);
            report.Pages.AddRange(finiquitoReportBase.Pages);         
            
            return report;
        }

        /// <summary>
        /// Wraps the helper's dismissal letter pages in a fresh report, so callers can append them
        /// like any other report.
        /// </summary>
        public ReportBase GetComunicacionCese(int trabajadorId, int fichaId, string cartaCese, string cultureCode = null)
        {
            var report = new ReportBase();
            report.CreateDocument();

            //// Crear informe de comunicacion de baja
            ReciboFiniquitoHelper finiquitoHelper = new ReciboFiniquitoHelper();          
            var finiquitoReportBase = finiquitoHelper.GetComunicacionCese(trabajadorId, fichaId, cartaCese, cultureCode);
            report.Pages.AddRange(finiquitoReportBase.Pages);

            return report;
        }

        /// <summary>
        /// Wraps the helper's end-of-contract notice pages in a fresh report for the same reason.
        /// </summary>
        public ReportBase GetNotificacionFinContrato(int trabajadorId, int fichaId, string cultureCode = null)
        {
            var report = new ReportBase();
            report.CreateDocument();

            //// Crear informe de notificacion de fin de contrato
            ReciboFiniquitoHelper finiquitoHelper = new ReciboFiniquitoHelper();
            var finiquitoReportBase = finiquitoHelper.GetNotificacionFinContrato(trabajadorId, fichaId, cultureCode);
            report.Pages.AddRange(finiquitoReportBase.Pages);

            return report;
        }

        /// <summary>
        /// Returns the payroll merged with its period's liquidations, or null for a null payroll.
        /// It always goes through the service merge, even when there are no liquidations, and
        /// returns the first item of the merged list, so the service must return at least one item.
        /// </summary>
        public NominaDto GetNomina(NominaDto nomina, INominasService nominasService)
        {
            if (nomina != null)
            {
                // Liquidations are looked up by the payroll's start date and ficha id.
                var liquidacionesDelPeriodo = nominasService.ObtenerLiquidacionesDelPeriodo(nomina.FechaInicio, nomina.IdFicha);
                List<NominaDto> listaNominas = new List<NominaDto>();
                listaNominas.Add(nomina);
                if (liquidacionesDelPeriodo != null && liquidacionesDelPeriodo.Count > 0)
                {
                    ////Antes de hacer la refundicion, pondremos los conceptos de cotiz parcial a 0:
                    foreach (var nominaDto in liquidacionesDelPeriodo)
                    {
                        // Every concept of every liquidation is overwritten before merging. Its
                        // code becomes the integer value of AportacionFogasaEmpresa as text, its
                        // description becomes a fixed label, and its amount and quantity become 0.
                        // The service's DTOs are changed in place.
                        foreach (var conceptoSalarialNominaDto in nominaDto.ConceptosSalariales)
                        {
                            conceptoSalarialNominaDto.Codigo = ConceptosNominaEnum.AportacionFogasaEmpresa.GetIntValue().ToString();
                            conceptoSalarialNominaDto.Descripcion = Presentation.WPF.Resources.Labels.DeduccionOtrosDescuentosSeguridadSocialTrabajador;
                            conceptoSalarialNominaDto.Importe = 0;
                            conceptoSalarialNominaDto.Cantidad = 0;
                        }
                    }

                    // The main payroll is flagged for merging only when at least one liquidation
                    // was found.
                    nomina.RefundirNominas = true;
                    listaNominas.AddRange(liquidacionesDelPeriodo);
                }

                listaNominas = nominasService.RefundirNominas(listaNominas, false, string.Empty, false);
                return listaNominas.First();
            }

            return null;
        }

        /// <summary>
        /// Renders one page set per payroll, in list order. When incluirCartaFiniquitos is set, the
        /// letter is built from the severance receipt of sueldos[0], or from sueldos[0] itself when
        /// it has none, so the list must not be empty.
        /// </summary>
        public void ExportPdf(
            string rutaFichero,
            IList<NominaDto> sueldos,
            bool incluirCartaFiniquitos = false,
            string cultureCode = null)
        {
            // Payrolls are rendered one by one through GetReportSueldo, as in GetReportNomina, and
            // the optional letter goes after all of them.
            var report = new ReportBase();
            report.CreateDocument();
           
            //// Por cada nomina, generar el correspondiente informe y añadirlo
            foreach (var sueldo in sueldos)
            {
                List<NominaDto> sueldosTemp = new List<NominaDto>();
                sueldosTemp.Add(sueldo);
                var reportTemp = GetReportSueldo(sueldo.TipoReciboNomina, sueldosTemp, cultureCode);                
                report.Pages.AddRange(reportTemp.Pages);
            }

            if (incluirCartaFiniquitos)
            {
                // For the _Finiquito.pdf call, sueldos holds only the settlement receipt, so the
                // letter comes from that receipt's own ReciboFiniquito when it is set, else from
                // the receipt.
                var reportFiniquitos = this.GetCartaFiniquito(sueldos[0].ReciboFiniquito ?? sueldos[0], cultureCode);                
                report.Pages.AddRange(reportFiniquitos.Pages);
            }

            //// Exportar a PDF
            if (File.Exists(rutaFichero))
            {
                // Any existing file at the path is removed first, so a file found there afterwards
                // comes from this export. The callers check File.Exists after the call to decide
                // whether to report the path.
                File.Delete(rutaFichero);
            }

            report.ExportPDF(rutaFichero);
        }

        /// <summary>
        /// Fills the "CartaFiniquito" template from one payroll. A placeholder whose optional value
        /// is missing stays in the text as written. This covers [FechaInicioContrato],
        /// [FechaAntiguedad], [PoblacionEmpresa], [CausaDeBaja], [CodigoContrato] and
        /// [ModalidadContrato]. Its rows are conceptos when given, else the payroll's own concepts.
        /// </summary>
        public ReportBase GetCartaFiniquito(NominaDto finiquitoDto, string cultureCode = "", IList<ConceptoSalarialNominaDto> conceptos = null)
        {
            // Fresh container; the filled-in letter template is rendered separately and its pages
            // are copied in at the end.
            var report = new ReportBase();
            report.CreateDocument();

            var text = finiquitoDto.TextoCartaFiniquito.Safe();
            ReportBase reportTemp = null;
            reportTemp = ContainerBootstrapper.Container.Resolve<ReportBase>("CartaFiniquito", new ParameterOverride("cultureCode", cultureCode.Safe()));
            ////Añadimos datos al informe:
            reportTemp.Parameters["Titulo"].Value = "CARTA DE FINIQUITO";
            reportTemp.Parameters["EmpresaNombre"].Value = finiquitoDto.NombreEmpresa.Safe();
            reportTemp.Parameters["EmpresaNifCif"].Value = finiquitoDto.NifCifEmpresa.Safe();
            reportTemp.Parameters["EmpresaDomicilio"].Value = finiquitoDto.DomicilioEmpresa.Safe();

            reportTemp.Parameters["NombreCompleto"].Value = finiquitoDto.NombreTrabajador;
            reportTemp.Parameters["NIF"].Value = finiquitoDto.NifNieTrabajador.Safe();
            reportTemp.Parameters["Domicilio"].Value = finiquitoDto.DomicilioTrabajador.Safe();

            // The town and then the province in parentheses are appended to the company address.
            // "Calle A 1" with town "Town" and province "Prov" becomes "Calle A 1 Town (Prov)"; a
            // missing part is just left out.
            if (!string.IsNullOrEmpty(finiquitoDto.LocalidadEmpresa))
            {
                var empresaDomicilioReportParam = reportTemp.Parameters["EmpresaDomicilio"];
                empresaDomicilioReportParam.Value += " " + finiquitoDto.LocalidadEmpresa;
            }

            if (!string.IsNullOrEmpty(finiquitoDto.ProvinciaEmpresa))
            {
                var empresaDomicilioReportParam = reportTemp.Parameters["EmpresaDomicilio"];
                empresaDomicilioReportParam.Value += " (" + finiquitoDto.ProvinciaEmpresa + ")";
            }

            // Same suffixing for the worker's address from the worker's own town and province.
            if (!string.IsNullOrEmpty(finiquitoDto.LocalidadTrabajador))
            {
                var domicilioReportParam = reportTemp.Parameters["Domicilio"];
                domicilioReportParam.Value += " " + finiquitoDto.LocalidadTrabajador;
            }

            if (!string.IsNullOrEmpty(finiquitoDto.ProvinciaTrabajador))
            {
                var domicilioReportParam = reportTemp.Parameters["Domicilio"];
                domicilioReportParam.Value += " (" + finiquitoDto.ProvinciaTrabajador + ")";
            }

            ////Cambiamos los parámetros del párrafo
            text = text.Replace("[FechaInicio]", finiquitoDto.FechaInicio.ToShortDateString());
            if (finiquitoDto.Alta.HasValue)
            {
                text = text.Replace("[FechaInicioContrato]", finiquitoDto.Alta.Value.ToShortDateString());
            }

            text = text.Replace("[FechaFinContrato]", finiquitoDto.FechaFin.ToShortDateString());
            if (finiquitoDto.Antiguedad.HasValue)
            {
                text = text.Replace("[FechaAntiguedad]", finiquitoDto.Antiguedad.Value.ToShortDateString());
            }

            // Day, month and year come from the current clock. The month name is formatted with
            // the thread's current culture, not with cultureCode.
            text = text.Replace("[Dia]", DateTime.Now.Day.ToString());
            text = text.Replace("[Mes]", DateTime.Now.ToString("MMMM"));
            text = text.Replace("[Anyo]", DateTime.Now.Year.ToString());

            if (!string.IsNullOrEmpty(finiquitoDto.LocalidadEmpresa))
            {
                text = text.Replace("[PoblacionEmpresa]", finiquitoDto.LocalidadEmpresa);
            }

            if (!string.IsNullOrEmpty(finiquitoDto.CausaBaja))
            {
                // The cause is lower-cased and stripped of every period, so "Fin de contrato."
                // becomes "fin de contrato".
                text = text.Replace("[CausaDeBaja]", finiquitoDto.CausaBaja.ToString().ToLower().Replace(".", string.Empty));
            }

            // Replaced even when Contrato is null; string.Replace with a null replacement deletes
            // the placeholder instead of keeping it.
            text = text.Replace("[DescripcionContrato]", finiquitoDto.Contrato);
            if (!string.IsNullOrEmpty(finiquitoDto.CodigoContrato))
            {
                text = text.Replace("[CodigoContrato]", finiquitoDto.CodigoContrato);
            }

            if (finiquitoDto.ModalidadContrato.HasValue)
            {
                text = text.Replace("[ModalidadContrato]", finiquitoDto.ModalidadContrato.Value.GetTranslatedValue(false));
            }

            reportTemp.Parameters["Parrafo1"].Value = text.Safe();

            // Place and date line built from FechaFin. Town "Town" and day 5 give "En Town, a 5 de
            // <month name> de <year>". With no town it starts "En , a".
            var empresaLocalidad = "En " + (!string.IsNullOrEmpty(finiquitoDto.LocalidadEmpresa) ? finiquitoDto.LocalidadEmpresa.Safe() : string.Empty) + ", a " +
                finiquitoDto.FechaFin.Day.ToString() + " de " + finiquitoDto.FechaFin.ToString("MMMM") + " de " + finiquitoDto.FechaFin.Year.ToString();
            reportTemp.Parameters["Fecha"].Value = empresaLocalidad;
            // The signature parameter gets the image bytes of the company signature, or null when
            // there is none.
            reportTemp.Parameters["firma"].Value = (finiquitoDto.FirmaEmpresa != null) ? finiquitoDto.FirmaEmpresa.Data : null;

            ////Ahora pasamos la lista de conceptos y la añadimos al reportTemp
            reportTemp.DataSource = conceptos ?? finiquitoDto.ConceptosSalarialesUnificados;
            reportTemp.CreateDocument();                  

            report.Pages.AddRange(reportTemp.Pages);

            return report;
        }

        /// <summary>
        /// Exports the payroll PDFs into
        /// RutaInformes/Nominas/&lt;NombreEmpresaFichero&gt;/&lt;year&gt;/&lt;month&gt;, creating
        /// each missing level. It returns the paths written: payroll files first, then arrears,
        /// then bonus. Without preferences or an existing RutaInformes, nothing is exported and an
        /// empty list is returned.
        /// </summary>
        public IList<string> CrearFichero(INominasService nominasService, NominaDto nominaDto, PreferenciaDto preferenciaEmpresa, string cultureCode = null)
        {
            string path = string.Empty;
            if (preferenciaEmpresa != null && Directory.Exists(preferenciaEmpresa.RutaInformes))
            {
                ////Crear la carpeta de las nominas:
                path = Path.Combine(preferenciaEmpresa.RutaInformes, "Nominas");

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                string nombreEmpresaFichero = nominaDto.NombreEmpresaFichero;
                path = Path.Combine(path, nombreEmpresaFichero);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                ////Crear carpeta para el año
                string anyo = nominaDto.FechaDevengo.Year.ToString();
                path = Path.Combine(path, anyo);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                ////Crear carpeta para el mes
                string mes = nominaDto.FechaDevengo.Month.ToString();
                path = Path.Combine(path, mes);

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            else
            {
                return new List<string>();
            }

            var resultado = new List<string>();

            // Default base name from FechaInicio (not FechaDevengo) and the company, centre,
            // worker and ficha codes, joined by underscores, such as
            // "<year>_3_<NIF>_<company>_<centre>_<worker>_2". Each export adds its own suffix,
            // such as "_Nomina.pdf".
            string nombreFichero = nominaDto.FechaInicio.Year.ToString() + "_" + nominaDto.FechaInicio.Month.ToString() + "_" + nominaDto.NifCifEmpresa + "_" + nominaDto.CodigoEmpresa + "_"
            + nominaDto.CodigoCentroTrabajo + "_" + nominaDto.CodigoTrabajador + "_" + nominaDto.NumeroFicha.ToString();
            if (nominaDto.Formato != null)
            {
                // A configured Formato replaces the default name entirely. The hire date is passed
                // as dd-MM-yyyy, or as an empty string when it is absent.
                nombreFichero = nominaDto.Formato.GetNombreDocumento(nominaDto.NumeroFicha.ToString(), nominaDto.CodigoCentroTrabajo, nominaDto.CodigoEmpresa, nominaDto.NombreEmpresa, nominaDto.NumeroAfiliacionSeguridadSocialEmpresa, nominaDto.NombreTrabajador, nominaDto.NifNieTrabajador, nominaDto.CodigoTrabajador, nominaDto.NumeroAfiliacionSeguridadSocial, nominaDto.FechaDevengo.Year.ToString(), nominaDto.FechaDevengo.Month.ToString(), nominaDto.FechaDevengo.Day.ToString(), nominaDto.FechaAlta.HasValue ? nominaDto.FechaAlta.Value.ToString("dd-MM-yyyy") : string.Empty);
            }

            var nominas = CrearFicherosDeNomina(nominasService, nominaDto, path, nombreFichero, cultureCode);
            var atrasos = CrearFicheroDeAtraso(nominasService, nominaDto, path, nombreFichero);
            var bonus = CrearFicheroDeBonus(nominasService, nominaDto, path, nombreFichero);

            // The null and empty checks only guard the merge; each producer returns its own new
            // list.
            if (nominas != null && nominas.Count > 0)
            {
                resultado.AddRange(nominas);
            }

            if (atrasos != null && atrasos.Count > 0)
            {
                resultado.AddRange(atrasos);
            }

            if (bonus != null && bonus.Count > 0)
            {
                resultado.AddRange(bonus);
            }

            return resultado;
        }

        /// <summary>
        /// Writes the main payroll file, then the separate extra-pay file and the separate
        /// settlement file when they apply. Only files that exist after export are returned.
        /// </summary>
        private IList<string> CrearFicherosDeNomina(INominasService nominasService, NominaDto nominaDto, string path, string nombreFichero, string cultureCode = null)
        {
            IList<string> resultado = new List<string>();

            List<NominaDto> nominasDelMes = new List<NominaDto>();
            var listaNominas = this.ObtenerLiquidacionesDelPeriodo(nominasService, nominaDto.FechaInicio, nominaDto.IdFicha);
            // Merging happens when the payroll is flagged for it and the worker has more than one
            // active ficha in the month, or whenever liquidations exist for its start date and
            // ficha.
            if ((nominaDto.RefundirNominas && this.TieneMasDeUnaFichaActivaMismoMes(nominasService, nominaDto.IdTrabajador, nominaDto.FechaInicio.StartOfMonth(), nominaDto.FechaFin.EndOfMonth()))
                || (listaNominas != null && listaNominas.Count > 0))
            {
                // Gathers the worker's other payrolls from the start of the month up to the day
                // before this payroll starts, then adds this payroll and the liquidations and
                // merges them through the service.
                nominasDelMes = this.ObtenerNominasDelPeriodo(nominasService, nominaDto.IdTrabajador, nominaDto.FechaInicio.StartOfMonth(), nominaDto.FechaInicio.EndOfDay().AddDays(-1)).ToList();

                // The flag is set on the caller's DTO, so it stays set after this method returns.
                nominaDto.RefundirNominas = true;
                nominasDelMes.Add(nominaDto);
                if (listaNominas != null && listaNominas.Count > 0)
                {
                    nominasDelMes.AddRange(listaNominas);
                }

                nominasDelMes = nominasService.RefundirNominas(nominasDelMes, false, string.Empty, false);
            }
            else
            {
                nominasDelMes.Add(nominaDto);
            }

            // The main file holds this payroll, merged with the month's other payrolls and
            // liquidations when that applies. The settlement letter goes into it only when the
            // settlement is not separate.
            string rutaMesFicheroNomina = Path.Combine(path, nombreFichero + "_Nomina.pdf");
            // The letter goes into the main file only when letters are requested and the
            // settlement exists and is not separate.
            this.ExportPdf(rutaMesFicheroNomina, nominasDelMes, nominaDto.ImprimirCartaDeFiniquitos && nominaDto.ReciboFiniquito != null && !nominaDto.ReciboFiniquito.ReciboSeparado, cultureCode);
            if (File.Exists(rutaMesFicheroNomina))
            {
                resultado.Add(rutaMesFicheroNomina);
            }

            if (nominaDto.RecibosPagaExtra != null && nominaDto.RecibosPagaExtra.Count > 0 && nominaDto.RecibosPagaExtra.Any(r => r.ReciboSeparado))
            {
                rutaMesFicheroNomina = Path.Combine(path, nombreFichero + "_PagasExtra.pdf");
                var pagasExt = nominaDto.RecibosPagaExtra.Where(r => r.ReciboSeparado).ToList();
                // Only extra-pay receipts flagged ReciboSeparado go into this file, with no
                // letter.
                this.ExportPdf(rutaMesFicheroNomina, pagasExt, false, cultureCode);
                if (File.Exists(rutaMesFicheroNomina))
                {
                    resultado.Add(rutaMesFicheroNomina);
                }
            }

            if (nominaDto.ReciboFiniquito != null && nominaDto.ReciboFiniquito.ReciboSeparado)
            {
                var reciboFiniquito = new List<NominaDto>();
                reciboFiniquito.Add(nominaDto.ReciboFiniquito);

                rutaMesFicheroNomina = Path.Combine(path, nombreFichero + "_Finiquito.pdf");
                // A separate settlement gets its own file holding just the settlement receipt; by
                // the branch condition, the letter is included whenever ImprimirCartaDeFiniquitos
                // is set.
                this.ExportPdf(rutaMesFicheroNomina, reciboFiniquito, nominaDto.ImprimirCartaDeFiniquitos && nominaDto.ReciboFiniquito != null && nominaDto.ReciboFiniquito.ReciboSeparado, cultureCode);
                if (File.Exists(rutaMesFicheroNomina))
                {
                    resultado.Add(rutaMesFicheroNomina);
                }
            }

            return resultado;
        }

        /// <summary>
        /// Passes the worker id and date range straight to the service.
        /// </summary>
        private IList<NominaDto> ObtenerNominasDelPeriodo(INominasService nominasService, int idTrabajador, DateTime fechaInicio, DateTime fechaFin)
        {
            return nominasService.ObtenerNominasDelPeriodoDelTrabajador(idTrabajador, fechaInicio, fechaFin);
        }

        /// <summary>
        /// Passes straight to the service; the caller gives the first and last instants of the
        /// month.
        /// </summary>
        private bool TieneMasDeUnaFichaActivaMismoMes(INominasService nominasService, int idTrabajador, DateTime inicio, DateTime fin)
        {
            return nominasService.TieneMasDeUnaFichaActivaMismoMes(idTrabajador, inicio, fin);
        }

        /// <summary>
        /// Same lookup by start date and ficha that GetNomina performs inline.
        /// </summary>
        private IList<NominaDto> ObtenerLiquidacionesDelPeriodo(INominasService nominasService, DateTime fechaInicio, int idFicha)
        {
            return nominasService.ObtenerLiquidacionesDelPeriodo(fechaInicio, idFicha);
        }

        private IList<string> CrearFicheroDeAtraso(INominasService nominasService, NominaDto nominaDto, string path, string nombreFichero)
        {
            IList<string> resultado = new List<string>();
            // The filter selects the worker by Id and the ficha through IdFichaReferida, for the
            // whole calendar month around the payroll's dates.
            var filtro = new TrabajadorListadoDto();
            filtro.IdFichaReferida = nominaDto.IdFicha;
            filtro.Id = nominaDto.IdTrabajador;
            var listaAtraso = nominasService.GetSueldosFicheroDeAtraso(filtro, nominaDto.FechaInicio.StartOfMonth(), nominaDto.FechaFin.EndOfMonth(), false);
            if (listaAtraso != null && listaAtraso.Count > 0)
            {
                string rutaMesFicheroNomina = Path.Combine(path, nombreFichero + "_Atraso.pdf");
                // ExportPdf runs with its defaults here: no settlement letter and a null culture
                // code.
                this.ExportPdf(rutaMesFicheroNomina, listaAtraso);
                if (File.Exists(rutaMesFicheroNomina))
                {
                    resultado.Add(rutaMesFicheroNomina);
                }
            }

            return resultado;
        }

        private IList<string> CrearFicheroDeBonus(INominasService nominasService, NominaDto nominaDto, string path, string nombreFichero)
        {
            IList<string> resultado = new List<string>();
            var filtro = new TrabajadorListadoDto();
            filtro.IdFichaReferida = nominaDto.IdFicha;
            filtro.Id = nominaDto.IdTrabajador;
            // Same filter and month range as the arrears file, but against the service's bonus
            // payrolls.
            var listaBonus = nominasService.GetSueldosFicheroDeBonus(filtro, nominaDto.FechaInicio.StartOfMonth(), nominaDto.FechaFin.EndOfMonth(), false);
            if (listaBonus != null && listaBonus.Count > 0)
            {
                string rutaMesFicheroNomina = Path.Combine(path, nombreFichero + "_Bonus.pdf");
                // Written only when bonus payrolls exist, with ExportPdf's defaults for the letter
                // flag and culture code.
                this.ExportPdf(rutaMesFicheroNomina, listaBonus);
                if (File.Exists(rutaMesFicheroNomina))
                {
                    resultado.Add(rutaMesFicheroNomina);
                }
            }

            return resultado;
        }
    }
}
