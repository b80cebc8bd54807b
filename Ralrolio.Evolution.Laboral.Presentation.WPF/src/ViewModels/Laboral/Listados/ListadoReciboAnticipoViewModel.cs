/*
 * Drives the advance-receipt screen, where the period is always one whole month. Setting
 * PeriodoInicial snaps both ends of the range to that month and reloads the company grid on a
 * background task. The inherited loading then asks the listing service only for companies, centres
 * and workers with advances in that month. ClickImprimir builds the receipts of all ticked workers
 * off the UI thread and previews them. The coded GetReportDataSource overload narrows the receipts
 * to one company, centre or worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Reports;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// Advance receipts of a month: the companies, centres and workers with advances; prints one
    /// receipt an advance of the ticked workers (those deducted from the payslip or from the extra
    /// pay, as chosen), or mails and exports it by company, centre or worker.
    /// </summary>
    [AccessPermissionRestriction("AccesoRecibosAnticipo")]
    public class ListadoReciboAnticipoViewModel : Parciales.FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        public ListadoReciboAnticipoViewModel(IListadoService listadoService, IPreferenciaService preferenciaService, IAsesorDeskService asesorDeskService)
            : base(listadoService, preferenciaService, asesorDeskService)
        {
            SetReportName("ReciboAnticipo");
            Tittle = "Recibo de anticipo";
        }

        public override DateTime PeriodoInicial
        {
            get => base.PeriodoInicial;
            set
            {
                // The backing fields are written directly, bypassing the base setter. Both
                // notifications are raised by hand because PeriodoFinal changes too. For example,
                // a date of 17 May gives 1 May to the end of May.
                periodoInicial = value.StartOfMonth();
                periodoFinal = value.EndOfMonth();
                NotifyOfPropertyChange(() => PeriodoInicial);
                NotifyOfPropertyChange(() => PeriodoFinal);
                // The reload is started but not awaited, so the setter returns before the
                // companies are loaded.
                Task.Factory.StartNew(() => { LoadEmpresas(); });
            }
        }

        public TipoAnticipoEnum SelectedTipoAnticipo { get; set; }

        public Dictionary<TipoAnticipoEnum, string> TiposAnticipo => EnumExtensions.GetTranslatedValues<TipoAnticipoEnum>();

        public async void ClickImprimir()
        {
            if (!Validate())
                return;
            IsLoadingDecoratorVisible = true;
            // A ReportEmptyException from the build becomes null, which gets the same no-data
            // warning as a report with no pages.
            var report = await Task.Factory.StartNew(() =>
            {
                try { return CreateReportEmpresaCentroTrabajador(null, null, null, CultureCode); }
                catch (ReportEmptyException) { return null; }
            });
            IsLoadingDecoratorVisible = false;
            if (report == null || report.Pages.Count == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.InformeSinDatos, MessageBoxImage.Warning);
                return;
            }
            // The print tool is disposed when the method returns. The preview opens centred and
            // does not save its window state.
            using var tool = new ReportPrintTool(report);
            tool.PreviewForm.SaveState = false;
            tool.PreviewForm.StartPosition = FormStartPosition.CenterScreen;
            tool.ShowRibbonPreviewDialog();
        }

        protected override void Initialize()
        {
            LoadingContenido = Ralrolio.Evolution.Presentation.Resources.Labels.Cargando;
            // The screen opens on the current month. The range is set through the fields rather
            // than the property, so only the load started here runs.
            periodoInicial = DateTime.Now.StartOfMonth();
            periodoFinal = periodoInicial.EndOfMonth();
            Task.Factory.StartNew(() => { LoadEmpresas(); });
        }

        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            return ListadoService.GetEmpresasCentrosConAnticipos(PeriodoInicial);
        }

        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            return ListadoService.GetTrabajadoresConAnticipos(centros, PeriodoInicial);
        }

        public override object GetReportDataSource()
        {
            return Recibos(Trabajadores.Where(t => t.IsSelected));
        }

        public override object GetReportDataSource(string codigoEmpresa, string codigoCentro = null, string codigoTrabajador = null)
        {
            // A worker matches when it is ticked, belongs to the given company, and matches the
            // centre and worker codes where these are given; a null code matches all.
            return Recibos(Trabajadores.Where(t => t.IsSelected && t.CodigoEmpresa == codigoEmpresa
                && (codigoCentro == null || t.CodigoCentro == codigoCentro) && (codigoTrabajador == null || t.CodigoTrabajador == codigoTrabajador)));
        }

        private IList<ReciboAnticipoDto> Recibos(IEnumerable<TrabajadorListadoDto> trabajadores)
        {
            // SelectedTipoAnticipo chooses which advances are read, and an empty result gives
            // null.
            var recibos = ListadoService.GetDatosReciboAnticipo(trabajadores.ToList(), PeriodoInicial, SelectedTipoAnticipo);
            return recibos.Count == 0 ? null : recibos;
        }
    }
}
