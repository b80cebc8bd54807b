/*
 * Builds the payment-forecast report for the workers selected in the inherited company, centre and
 * worker grids, and shows it in a print preview. ClickImprimir runs CreateReportPrevisionPagos on
 * a worker thread. That method toggles the loading decorator around
 * CreateReportEmpresaCentroTrabajador, which filters the selected workers, resolves the named
 * report from the Unity container and fills it from ListadoService. The period is always held as
 * one whole month, and changing it reloads the company list in the background.
 */
#region Using

using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Reports;
using Caliburn.Micro;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

#endregion

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    [AccessPermissionRestriction("AccesoListadoPrevisionPagos")]
    public class ListadoPrevisionPagosViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel,
        IListadoPrevisionPagosViewModel
    {
        /// <summary>
        /// Amount type chosen by the user; it is passed to the service together with the period
        /// start when the report data is fetched.
        /// </summary>
        private TipoImportePagasEnum selectedTipoListadoPagos;

        public ListadoPrevisionPagosViewModel(IWindowManager windowManager,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
            IListadoService listadoService,
            IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
            WindowManager = windowManager;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            SetReportName("ListadoPrevisionPagos");
            Tittle = "Previsión de pagos";
        }

        private IWindowManager WindowManager { get; set; }

        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        public override DateTime PeriodoInicial
        {
            get => base.PeriodoInicial;

            set
            {
                // Any chosen date is widened to its month: the first day goes to periodoInicial
                // and the last day to periodoFinal. Both inherited fields are written directly, so
                // both notifications are raised here by hand.
                periodoInicial = value.StartOfMonth();
                periodoFinal = value.EndOfMonth();
                NotifyOfPropertyChange(() => PeriodoInicial);
                NotifyOfPropertyChange(() => PeriodoFinal);

                // Companies are reloaded on a thread-pool task that is not awaited, so the setter
                // returns before the list is refreshed.
                Task.Factory.StartNew(() => {LoadEmpresas();});
            }
        }

        public TipoImportePagasEnum SelectedTipoListadoPagos
        {
            get => selectedTipoListadoPagos;

            set
            {
                if (value != selectedTipoListadoPagos)
                {
                    selectedTipoListadoPagos = value;
                    NotifyOfPropertyChange(() => SelectedTipoListadoPagos);
                }
            }
        }

        public Dictionary<TipoImportePagasEnum, string> TiposListadoPagos
        {
            // Built again from the enum's translated values on every read.
            get => EnumExtensions.GetTranslatedValues<TipoImportePagasEnum>(false);
        }

        public override Dictionary<Domain.Enums.Listados.TipoEnvioMailEnum, string> TiposEnvioMail
        {
            get
            {
                var lista = base.TiposEnvioMail;
                // The PDF-with-company-name option is removed from the dictionary returned by the
                // base before it is offered to the view.
                lista.Remove(Domain.Enums.Listados.TipoEnvioMailEnum.PdfConNombreEmpresa);
                return lista;
            }
        }

        public async void ClickImprimir()
        {
            // The report is built off the UI thread. After the await, the method resumes on the
            // captured context, so the message box and the preview open there.
            var funcAsync = new Func<ReportBase>(() => { return CreateReportPrevisionPagos(); });

            var avisos = await Task.Factory.StartNew(funcAsync);
            // A report whose generated document has no pages is treated as having no data.
            if (avisos.Pages.Count == 0)
            {
               DisplayMessagesHelper.ShowMessageBox("!", Resources.Labels.InformeSinDatos);
            }
            else
            {
                using (var tool = new ReportPrintTool(avisos))
                {
                    // The preview does not save its window state and opens centred on the screen.
                    tool.PreviewForm.SaveState = false;
                    tool.PreviewForm.StartPosition = FormStartPosition.CenterScreen;
                    tool.ShowRibbonPreviewDialog();
                }
            }
        }

        protected override ReportBase CreateReportEmpresaCentroTrabajador(EmpresaLaboralListadoDto empresa = null,
            CentroListadoDto centro = null,
            TrabajadorListadoDto trabajador = null,
            string cultureCode = "")
        {
            // Starts from the grid's selected workers and narrows by company and centre only when
            // those arguments are given. Called with no arguments, as from
            // CreateReportPrevisionPagos, it includes every selected worker.
            IList<TrabajadorListadoDto> trabajadores = Trabajadores.Where(x => x.IsSelected).ToList();

            if (empresa != null)
            {
                trabajadores =
                    trabajadores.Where(x => x.CodigoEmpresa == empresa.CodigoEmpresa).ToList();
            }

            if (centro != null)
            {
                trabajadores =
                    trabajadores.Where(x => x.CodigoCentro == centro.CodigoCentro).ToList();
            }

            var nombreReporte = "ListadoPrevisionPagos";
            // The report is resolved by name from the container, with the cultureCode constructor
            // parameter overridden by the value after Safe().
            ReportBase report =
                ContainerBootstrapper.Container.Resolve<ReportBase>(nombreReporte,
                    new ParameterOverride("cultureCode", cultureCode.Safe()));
            // Only PeriodoInicial is sent to the service; the setter keeps the period to a single
            // month.
            IList<ListadoPrevisionPagosDto> datos = ListadoService.GeListadoPrevisionPagos(trabajadores,
                PeriodoInicial,
                SelectedTipoListadoPagos);
            report.DataSource = datos;
            report.CreateDocument();
            return report;
        }

        private ReportBase CreateReportPrevisionPagos()
        {
            // The flag is set and cleared on the worker thread that runs this method. Because of
            // the finally block, it is also cleared when building the report throws.
            IsLoadingDecoratorVisible = true;
            try
            {
                return CreateReportEmpresaCentroTrabajador();
            }
            finally
            {
                IsLoadingDecoratorVisible = false;
            }
        }
    }
}
