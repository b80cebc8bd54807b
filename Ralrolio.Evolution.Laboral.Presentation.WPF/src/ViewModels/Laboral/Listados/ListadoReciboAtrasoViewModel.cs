/*
 * Drives the arrears-receipt screen, whose period is always one whole month. Numero narrows
 * companies, centres, workers and receipts to one revision, or leaves all of them when it is null.
 * Changing PeriodoInicial snaps the range to that month and reloads the company grid on a
 * background task. Printing goes through the overridden CreateReportEmpresaCentroTrabajador, which
 * reads receipts through the virtual ObtenerRecibos and lays them out with the payslip report
 * helper. ClickEnviar writes one file per worker through the virtual CrearFichero. A subclass
 * changes what is listed by overriding the four lookups while keeping this flow.
 */
using System;
using System.Collections.Generic;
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
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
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
    /// Arrears receipts of a month (the arrears accrued in it, of one revision or all): the
    /// companies, centres and workers with arrears; prints the ticked workers' receipts in their
    /// payslip layout, or writes one receipt file a worker in the report folder.
    /// </summary>
    [AccessPermissionRestriction("AccesoRecibosAtraso")]
    public class ListadoReciboAtrasoViewModel : Parciales.FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        public ListadoReciboAtrasoViewModel(IListadoService listadoService, INominasService nominasService,
            IPreferenciaService preferenciaService, IAsesorDeskService asesorDeskService)
            : base(listadoService, preferenciaService, asesorDeskService)
        {
            NominasService = nominasService;
            // Receipts start with one copy, and NumeroCopias is passed on to the receipt data
            // call.
            NumeroCopias = 1;
            MostrarCheckTrabajadoresBaja = true;
            SetReportName("ReciboNomina");
            Tittle = "Recibo de atrasos";
        }

        protected INominasService NominasService { get; private set; }

        public override DateTime PeriodoInicial
        {
            get => base.PeriodoInicial;
            set
            {
                // Both ends of the range are written to the fields, bypassing the base setter, so
                // 17 May gives 1 May to the end of May. PeriodoFinal is notified too because it
                // changes.
                periodoInicial = value.StartOfMonth();
                periodoFinal = value.EndOfMonth();
                NotifyOfPropertyChange(() => PeriodoInicial);
                NotifyOfPropertyChange(() => PeriodoFinal);
                // The reload is not awaited, so the setter returns before the grid is reloaded.
                Task.Factory.StartNew(() => { LoadEmpresas(); });
            }
        }

        /// <summary>
        /// The arrears revision (the bonus number on the bonus screen); none: all.
        /// </summary>
        public int? Numero { get; set; }

        public TipoImpresionReciboAtrasoEnum SelectedTipoImpresion { get; set; }

        public int NumeroCopias { get; set; }

        public Dictionary<TipoImpresionReciboAtrasoEnum, string> TiposImpresion => EnumExtensions.GetTranslatedValues<TipoImpresionReciboAtrasoEnum>();

        public async void ClickImprimir()
        {
            if (!Validate())
                return;
            IsLoadingDecoratorVisible = true;
            // Built off the UI thread while the loading decorator shows; all filters are null, so
            // the whole ticked selection is printed.
            var report = await Task.Factory.StartNew(() => CreateReportEmpresaCentroTrabajador(null, null, null, CultureCode));
            IsLoadingDecoratorVisible = false;
            if (report.Pages.Count == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.InformeSinDatos, MessageBoxImage.Warning);
                return;
            }
            using var tool = new ReportPrintTool(report);
            tool.PreviewForm.SaveState = false;
            tool.PreviewForm.StartPosition = FormStartPosition.CenterScreen;
            tool.ShowRibbonPreviewDialog();
        }

        /// <summary>
        /// One receipt file a ticked worker in the report folder.
        /// </summary>
        public void ClickEnviar()
        {
            if (!Validate())
                return;
            // GetRuta gives the folder. Workers whose call returns null or an empty name are left
            // out of the count shown.
            var ruta = GetRuta();
            var ficheros = RunWithLoading(() => Trabajadores.Where(t => t.IsSelected)
                .Select(t => CrearFichero(t, ruta)).Where(f => !string.IsNullOrEmpty(f)).ToList());
            DisplayMessagesHelper.ShowMessageBox(string.Empty, $"{Labels.EnvioPdfNomina} {ruta} ({ficheros.Count})", MessageBoxImage.Information);
        }

        protected override void Initialize()
        {
            LoadingContenido = Ralrolio.Evolution.Presentation.Resources.Labels.Cargando;
            periodoInicial = DateTime.Now.StartOfMonth();
            periodoFinal = periodoInicial.EndOfMonth();
            Task.Factory.StartNew(() => { LoadEmpresas(); });
        }

        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            return ListadoService.GetEmpresasCentrosConAtrasos(PeriodoInicial, Numero);
        }

        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            return ListadoService.GetTrabajadoresConAtraso(centros, PeriodoInicial, Numero, VisualizarTrabajadoresConFechaDeBaja);
        }

        protected virtual IList<NominaDto> ObtenerRecibos(IList<TrabajadorListadoDto> trabajadores)
        {
            // Passes the month, the print type, the revision and the copy count; the bonus screen
            // overrides this to read bonus receipts instead.
            return ListadoService.GetDatosReciboAtrasos(trabajadores, PeriodoInicial, SelectedTipoImpresion, Numero, NumeroCopias);
        }

        protected virtual string CrearFichero(TrabajadorListadoDto trabajador, string ruta)
        {
            // The range is the whole month of PeriodoInicial.
            return NominasService.CrearFicheroDeAtraso(trabajador, PeriodoInicial, PeriodoInicial.EndOfMonth(), ruta);
        }

        protected override ReportBase CreateReportEmpresaCentroTrabajador(EmpresaLaboralListadoDto empresa = null, CentroListadoDto centro = null, TrabajadorListadoDto trabajador = null, string cultureCode = "")
        {
            // A null company, centre or worker drops that filter, and the worker is matched by
            // IdFichaReferida, not by code. For example, a call with only a company keeps that
            // company's ticked workers in every centre.
            var seleccionados = Trabajadores.Where(t => t.IsSelected
                && (empresa == null || t.CodigoEmpresa == empresa.CodigoEmpresa)
                && (centro == null || t.CodigoCentro == centro.CodigoCentro)
                && (trabajador == null || t.IdFichaReferida == trabajador.IdFichaReferida)).ToList();
            // The file name is built from Tittle plus an underscore, the .pdf extension, and the
            // given company, centre and worker.
            var report = new ReciboNominaHelper().GetReportNomina(ObtenerRecibos(seleccionados), cultureCode);
            report.NombreFichero = GetNombreFichero(Tittle + "_", ".pdf", empresa, centro, trabajador);
            return report;
        }
    }
}
