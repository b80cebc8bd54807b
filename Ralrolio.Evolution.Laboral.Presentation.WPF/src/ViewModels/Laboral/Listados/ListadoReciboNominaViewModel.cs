/*
 * Lists, for one month, the companies and centres that have payslips and then their workers, and
 * turns the ticked ones into payslip receipts. Setting PeriodoInicial snaps the range to the whole
 * month and reloads the companies on a background task. The worker grid of the base class is then
 * filled through ObtenerTrabajadores. ClickImprimir builds one receipt report through
 * CreateReportEmpresaCentroTrabajador and previews it. ClickEnviar writes files for the ticked
 * workers of each ticked centre, and ExportData writes every payslip file of each ticked centre.
 * All three return early when Validate fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Reports;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// Payslip receipts of a month: the companies and centres with payslips, their workers; prints
    /// the ticked workers' receipts (in the layout of each receipt), or writes them as files: the
    /// ticked workers' (NominasHelper) or each ticked centre's (INominasService.CrearFicherosSueldos)
    /// in the report folder.
    /// </summary>
    [AccessPermissionRestriction("AccesoRecibosNomina")]
    public class ListadoReciboNominaViewModel : Parciales.FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        public ListadoReciboNominaViewModel(IListadoService listadoService, INominasService nominasService,
            IPreferenciaService preferenciaService, IAsesorDeskService asesorDeskService)
            : base(listadoService, preferenciaService, asesorDeskService)
        {
            // Used only by the file-writing commands; the listing data itself comes from
            // ListadoService of the base class.
            NominasService = nominasService;
            SetReportName("ReciboNomina");
            // Defaults are one copy, with arrears and bonus included both in the printed receipts
            // and in the written files.
            NumeroCopias = 1;
            IncluirAtrasos = true;
            IncluirBonus = true;
            Tittle = "Recibo de nómina";
        }

        private INominasService NominasService { get; set; }

        /// <summary>
        /// The chosen date stands for its whole month.
        /// </summary>
        public override DateTime PeriodoInicial
        {
            get => base.PeriodoInicial;
            set
            {
                // The backing fields are written directly and both notifications are raised
                // afterwards, so the screen always sees a whole month: any day picked gives the
                // StartOfMonth and EndOfMonth of that day. The company reload runs off the UI
                // thread and reads the new month through ObtenerEmpresas.
                periodoInicial = value.StartOfMonth();
                periodoFinal = value.EndOfMonth();
                NotifyOfPropertyChange(() => PeriodoInicial);
                NotifyOfPropertyChange(() => PeriodoFinal);
                Task.Factory.StartNew(() => { LoadEmpresas(); });
            }
        }

        public TipoSecuencia2Enum SelectedTipoSecuencia { get; set; }

        public TipoOrganizacionCopiasEnum SelectedTipoOrganizacionCopias { get; set; }

        public int NumeroCopias { get; set; }

        public string TextoEspecial { get; set; }

        /// <summary>
        /// Only the printed receipts read this; the file commands pass only the arrears and bonus
        /// choices.
        /// </summary>
        public bool IncluirFiniquitos { get; set; }

        public bool IncluirAtrasos { get; set; }

        public bool IncluirBonus { get; set; }

        public Dictionary<TipoSecuencia2Enum, string> TiposSecuencia => EnumExtensions.GetTranslatedValues<TipoSecuencia2Enum>();

        public Dictionary<TipoOrganizacionCopiasEnum, string> TiposOrganizacionCopias => EnumExtensions.GetTranslatedValues<TipoOrganizacionCopiasEnum>();

        /// <summary>
        /// async void because it is bound as a UI command. The report is built on a worker task
        /// while the loading overlay shows, and the code after the await resumes on the calling
        /// thread.
        /// </summary>
        public async void ClickImprimir()
        {
            if (!Validate())
                return;
            IsLoadingDecoratorVisible = true;
            var report = await Task.Factory.StartNew(() => CreateReportEmpresaCentroTrabajador(null, null, null, CultureCode));
            IsLoadingDecoratorVisible = false;
            // This screen's override builds the report without CreateReport, so no
            // ReportEmptyException arises. An empty selection or month instead shows up as a
            // report with no pages, which is caught here.
            if (report.Pages.Count == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.InformeSinDatos, MessageBoxImage.Warning);
                return;
            }
            // The print tool is disposed when the method ends, after the modal preview closes.
            // SaveState false keeps the preview window from saving its state.
            using var tool = new ReportPrintTool(report);
            tool.PreviewForm.SaveState = false;
            tool.PreviewForm.StartPosition = FormStartPosition.CenterScreen;
            tool.ShowRibbonPreviewDialog();
        }

        /// <summary>
        /// The ticked workers' receipt files (payslip, separate extra pays and settlement, arrears
        /// and bonus as chosen), each ticked centre's written by NominasHelper into the report folder.
        /// </summary>
        public void ClickEnviar()
        {
            if (!Validate())
                return;
            // GetRuta throws DirectoryNotFoundException when the preferences' report folder is
            // missing, before any file is written.
            var ruta = GetRuta();
            var helper = new NominasHelper(NominasService);
            // Each ticked centre is paired with its company, and each pair gets only the ticked
            // workers whose IdCentro is that centre's Id. Two centres with three and zero ticked
            // workers therefore give calls with three ids and with none. The paths of all calls
            // are gathered, and only their count is shown.
            var ficheros = RunWithLoading(() => Empresas.SelectMany(e => e.Centros.Where(c => c.IsSelected).Select(c => new { Empresa = e, Centro = c }))
                .SelectMany(x => helper.CrearFicherosSueldos(PeriodoInicial, x.Empresa.IdEmpresaOriginal, x.Centro.Id, ruta,
                    Trabajadores.Where(t => t.IsSelected && t.IdCentro == x.Centro.Id).Select(t => t.Id).ToList(), IncluirAtrasos, IncluirBonus))
                .ToList());
            DisplayMessagesHelper.ShowMessageBox(string.Empty, $"{Labels.EnvioPdfNomina} {ruta} ({ficheros.Count})", MessageBoxImage.Information);
        }

        /// <summary>
        /// Every payslip of each ticked centre as files in the report folder, as the advisory
        /// upload writes them.
        /// </summary>
        public override void ExportData()
        {
            if (!Validate())
                return;
            var ruta = GetRuta();
            // Unlike ClickEnviar, worker ticks play no part here: the service is given only the
            // month, company, centre and folder.
            var ficheros = RunWithLoading(() => Empresas.SelectMany(e => e.Centros.Where(c => c.IsSelected)
                .SelectMany(c => NominasService.CrearFicherosSueldos(PeriodoInicial, e.IdEmpresaOriginal, c.Id, ruta))).ToList());
            DisplayMessagesHelper.ShowMessageBox(string.Empty, $"{Labels.EnvioPdfNomina} {ruta} ({ficheros.Count})", MessageBoxImage.Information);
        }

        protected override void Initialize()
        {
            LoadingContenido = Ralrolio.Evolution.Presentation.Resources.Labels.Cargando;
            TipoCargaTrabajadores = Parciales.TipoCargaTrabajadores.Trabajadores;
            // The month is set through the fields, so the PeriodoInicial setter's notifications
            // and its own reload do not run; the single reload follows.
            periodoInicial = DateTime.Now.StartOfMonth();
            periodoFinal = periodoInicial.EndOfMonth();
            Task.Factory.StartNew(() => { LoadEmpresas(); });
        }

        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            // Only companies and centres having payslips in the month are offered.
            return ListadoService.GetEmpresasCentrosConNominas(PeriodoInicial);
        }

        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            // The workers offered are those with payslips between PeriodoInicial and the end of
            // its month.
            return ListadoService.GetTrabajadoresConNominas(centros, PeriodoInicial, PeriodoInicial.EndOfMonth());
        }

        /// <summary>
        /// The receipts of the ticked workers (of the company, centre or worker given), one set of
        /// pages a receipt in its own layout.
        /// </summary>
        protected override ReportBase CreateReportEmpresaCentroTrabajador(EmpresaLaboralListadoDto empresa = null, CentroListadoDto centro = null, TrabajadorListadoDto trabajador = null, string cultureCode = "")
        {
            // Narrows the ticked workers to the company and centre by code and to the worker by
            // IdFichaReferida. With all three null every ticked worker stays, which is the
            // printing case.
            var seleccionados = Trabajadores.Where(t => t.IsSelected
                && (empresa == null || t.CodigoEmpresa == empresa.CodigoEmpresa)
                && (centro == null || t.CodigoCentro == centro.CodigoCentro)
                && (trabajador == null || t.IdFichaReferida == trabajador.IdFichaReferida)).ToList();
            // The month bounds come from PeriodoInicial. Arrears and bonus are either shown added
            // at the end separately or left out. NumeroCopias, the sequence, the copy order and
            // TextoEspecial are passed through as chosen.
            var recibos = ListadoService.GetReciboNominaDtoFromSueldos(seleccionados, PeriodoInicial, PeriodoInicial.EndOfMonth(),
                TipoCalculoIncluido2Enum.TipoCalculoIncluido2Enum_Nomina, SelectedTipoSecuencia, SelectedTipoOrganizacionCopias, NumeroCopias, IncluirFiniquitos,
                IncluirAtrasos ? TipoImpresionAtrasosEnum.MostrarSumadoAlFinalSeparado : TipoImpresionAtrasosEnum.NoIncluirAtrasos, null, TextoEspecial,
                IncluirBonus ? TipoImpresionBonusEnum.MostrarSumadoAlFinalSeparado : TipoImpresionBonusEnum.NoIncluirBonus, null);
            var report = new ReciboNominaHelper().GetReportNomina(recibos, cultureCode);
            // The name used when the report is saved or mailed: Nomina_, then the codes given,
            // then the year and month.
            report.NombreFichero = GetNombreFichero("Nomina_", ".pdf", empresa, centro, trabajador);
            return report;
        }
    }
}
