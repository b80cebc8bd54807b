/*
 * Shows the 'tramos' of a chosen company, centre and period, filtered by liquidation type, and
 * prints them or exports them to Excel. Initialize sets the period, loads the companies once and
 * preselects the current user's company. That choice loads its centres and selects the main
 * centre. A change of centre or period calls ActualizarListaTramos, which runs the query on a
 * thread-pool task. The result goes into Tramos, whose setter rebuilds TramosFiltered from
 * SelectedTipoLiquidacion. The screen subscribes to the event aggregator in its constructor and
 * unsubscribes in OnCustomClose. In between, every CalculoNominaDtoMessage it receives triggers
 * another reload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Siltra;
using Ralrolio.Evolution.Reports;
using Caliburn.Micro;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Unity;
using Unity.Resolution;
using Resources = Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra
{
    [AccessPermissionRestriction("AccesoConsultaTramos")]
    public class ConsultaTramosPeriodoViewModel : DXDockingScreen, IConsultaTramosPeriodoViewModel, IHandle<CalculoNominaDtoMessage>
    {
        #region Constructor
        /// <summary>
        /// Cosntructor con inyección de dependencias
        /// </summary>
        public ConsultaTramosPeriodoViewModel(
            IEventAggregator eventAggregator,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
            IEmpresaService empresaService,
            ITrabajadorService trabajadorService,
            INominasService nominasService,
            IEmpresaLaboralService empresaLaboralService)
        {
            EventAggregator = eventAggregator;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            TrabajadorService = trabajadorService;
            NominasService = nominasService;
            EmpresaService = empresaService;
            EmpresaLaboralService = empresaLaboralService;
            // Subscribing registers this instance as the handler that
            // Handle(CalculoNominaDtoMessage) receives. OnCustomClose undoes it, so a closed
            // screen stops reloading.
            EventAggregator.Subscribe(this);

            // This runs after every service is assigned, because selecting a company in Initialize
            // calls EmpresaLaboralService and NominasService.
            Initialize();
        }
        #endregion

        #region Propiedades
        /// <summary>
        /// Propiedad de servicio IRalrolioAuthenticationProvider
        /// </summary>
        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        /// <summary>
        /// Propiedad de servicio IEventAggregator
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }
        /// <summary>
        /// Propiedad de servicio TrabajadorService
        /// </summary>
        private ITrabajadorService TrabajadorService { get; set; }

        /// <summary>
        /// Propiedad de servicio EmpresaService
        /// </summary>
        public IEmpresaService EmpresaService
        {
            get;
            set;
        }

        /// <summary>
        /// Servicio para manejar la empresa laboral
        /// </summary>
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }


        /// <summary>
        /// Propiedad de servicio NominasService
        /// </summary>
        private INominasService NominasService { get; set; }

        /// <summary>
        /// Collection con la lista de todas las Empresas Activas
        /// </summary>
        private IList<EmpresaListDto> empresas;

        /// <summary>
        /// Lista con las empresas
        /// </summary>
        public IList<EmpresaListDto> Empresas
        {
            get { return empresas; }
            set
            {
                empresas = value;
                NotifyOfPropertyChange(() => Empresas);
            }
        }

        private EmpresaListDto selectedEmpresa;

        /// <summary>
        /// La empresa seleccionada
        /// </summary>
        public EmpresaListDto SelectedEmpresa
        {
            get { return selectedEmpresa; }
            set
            {
                // Centros and SelectedCentro are reset before loading because LoadCentros only
                // queries when Centros is null. The periods are reloaded once: by selecting the
                // main centre, or here when there is none.
                if (selectedEmpresa != value)
                {
                    selectedEmpresa = value;
                    NotifyOfPropertyChange(() => SelectedEmpresa);

                    Centros = null;
                    selectedCentro = null;
                    NotifyOfPropertyChange(() => SelectedCentro);
                    // A null company loads no centres. The SelectedCentro check below still runs,
                    // and the query then yields an empty list.
                    if (value != null)
                    {
                        LoadCentros();
                        if (Centros != null)
                        {
                            SelectedCentro = Centros.Where(item => item.IsMainCentro).FirstOrDefault();
                        }
                    }
                    // This check also covers a company whose centres could not be loaded, since
                    // Centros then stays null. The query then passes a null centre to
                    // GetTramosDeCentro.
                    if (SelectedCentro == null)
                    {
                        ActualizarListaTramos();
                    }
                }
            }
        }

        /// <summary>
        /// Cargar todas las Empresas 
        /// </summary>
        public void LoadEmpresas()
        {
            // The company list is fetched only the first time. Later calls keep the cached list
            // until something assigns Empresas directly.
            if (Empresas == null)
            {
                Empresas = EmpresaLaboralService.GetAllEmpresas();
            }
        }

        private IList<CentroListDto> centros;
        /// <summary>
        /// Lista de centros
        /// </summary>
        public IList<CentroListDto> Centros
        {
            get { return centros; }
            set
            {
                centros = value;
                NotifyOfPropertyChange(() => Centros);
            }
        }

        private CentroListDto selectedCentro;
        /// <summary>
        /// El centro seleccionado
        /// </summary>
        public CentroListDto SelectedCentro
        {
            get { return selectedCentro; }
            set
            {
                if (selectedCentro != value)
                {
                    selectedCentro = value;
                    NotifyOfPropertyChange(() => SelectedCentro);

                    ActualizarListaTramos();
                }
            }
        }

        /// <summary>
        /// Cargar centros de la empresa
        /// </summary>
        public void LoadCentros()
        {
            // When there is no company, the user sees an error message and Centros keeps its
            // current value.
            if (SelectedEmpresa == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.BusquedaEmpresaError);
                return;
            }
            if (Centros == null)
            {
                // A company without labour data shows a message and leaves Centros null.
                // SelectedEmpresa then selects no main centre.
                if (!EmpresaLaboralService.ExisteEmpresa(SelectedEmpresa.Id))
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.NoExisteInfoDeLaboralParaEmpresa);
                    return;
                }
                // Centres are ordered by Codigo, so the combo lists them by code whatever order
                // the service returns.
                Centros = EmpresaLaboralService.GetCentrosByEmpresa(SelectedEmpresa.Id).OrderBy(x => x.Codigo).ToList();
            }
        }

        /// <summary>
        /// Obtener todos los TipoLiquidacionEnum que existen, con su traducción
        /// </summary>
        public Dictionary<TipoLiquidacionEnum, string> TiposLiquidacion
        {
            get
            {
                // The translations are built once, on first read, and kept until the setter
                // replaces them.
                if (tiposLiquidacion == null)
                {
                    tiposLiquidacion = EnumExtensions.GetTranslatedValues<TipoLiquidacionEnum>(false);
                }
                return tiposLiquidacion;
            }
            set
            {
                tiposLiquidacion = value;
                NotifyOfPropertyChange(() => TiposLiquidacion);
            }
        }

        /// <summary>
        /// Lista que recoge los TiposLiquidaciones que se van a mostrar
        /// en el combobox
        /// </summary>
        private Dictionary<TipoLiquidacionEnum, string> tiposLiquidacion;

        private TipoLiquidacionEnum? selectedTipoLiquidacion;

        /// <summary>
        /// Tipo de liquidacion seleccionada
        /// </summary>
        public TipoLiquidacionEnum? SelectedTipoLiquidacion
        {
            get
            {
                return selectedTipoLiquidacion;
            }

            set
            {
                // With no equality check, every assignment rebuilds the filtered list, even one
                // that repeats the current type.
                selectedTipoLiquidacion = value;
                NotifyOfPropertyChange("SelectedTipoLiquidacion");
                InitializeTramosFiltered();
            }
        }
        #endregion

        #region Tramo
        private void InitializeTramosFiltered()
        {
            // Clearing the field rather than setting the property makes the getter create a fresh
            // collection on the first Add. A single notification afterwards hands the view the new
            // collection. If nothing matches, the getter is not read in the loop, so the field
            // stays null until the next read creates an empty collection.
            tramosFiltered = null;
            foreach (var item in Tramos)
            {
                // A null type keeps every row. For example, with rows of types A, B and A and type
                // A selected, two rows remain.
                if (selectedTipoLiquidacion == null || item.TipoLiquidacion == selectedTipoLiquidacion.Value)
                {
                    TramosFiltered.Add(item);
                }
            }
            NotifyOfPropertyChange(() => TramosFiltered);
        }

        private Visibility generalPanelVisibility;

        /// <summary>
        /// Propiedad Visibility para mostrar el panel general 
        /// </summary>
        public Visibility GeneralPanelVisibility
        {
            get { return generalPanelVisibility; }
            set
            {
                generalPanelVisibility = value;
                NotifyOfPropertyChange("GeneralPanelVisibility");
            }
        }

        private bool loadingIndicatorVisible;

        /// <summary>
        /// Propiedad bool para mostrar u ocultar el indicador
        /// </summary>
        public bool LoadingIndicatorVisible
        {
            get { return loadingIndicatorVisible; }
            set
            {
                loadingIndicatorVisible = value;
                NotifyOfPropertyChange("LoadingIndicatorVisible");
            }
        }

        private ObservableCollection<TramoListadoDto> tramos;
        /// <summary>
        /// Lista con los tramos
        /// </summary>
        public ObservableCollection<TramoListadoDto> Tramos
        {
            get
            {
                // The lazy creation means readers such as InitializeTramosFiltered never get null,
                // even right after Tramos is set to null.
                if (tramos == null)
                {
                    tramos = new ObservableCollection<TramoListadoDto>();
                }
                return tramos;
            }
            set
            {
                tramos = value;
                NotifyOfPropertyChange(() => Tramos);
                // Any assignment rebuilds the filter, so setting null first leaves an empty
                // filtered list in the view while the new query runs.
                InitializeTramosFiltered();
            }
        }

        private ObservableCollection<TramoListadoDto> tramosFiltered;
        /// <summary>
        /// Lista de tramos filtrados
        /// </summary>
        public ObservableCollection<TramoListadoDto> TramosFiltered
        {
            get
            {
                if (tramosFiltered == null)
                {
                    tramosFiltered = new ObservableCollection<TramoListadoDto>();
                }
                return tramosFiltered;
            }
            set
            {
                tramosFiltered = value;
                NotifyOfPropertyChange(() => TramosFiltered);
            }
        }

        /// <summary>
        /// Propiedad del tramo seleccionado
        /// </summary>
        public TramoListadoDto SelectedTramo
        {
            get; set;
        }
        private DateTime selectedPeriodo;

        public DateTime SelectedPeriodo
        {
            get { return selectedPeriodo; }
            set
            {
                // A change of date reloads only when the value differs, which lets Initialize set
                // the field directly without starting a query.
                if (selectedPeriodo != value)
                {
                    selectedPeriodo = value;
                    NotifyOfPropertyChange("SelectedPeriodo");
                    ActualizarListaTramos();
                }
            }
        }

        private Boolean modificacionHabilitada;

        public Boolean ModificacionHabilitada
        {
            get { return modificacionHabilitada; }
            set
            {
                modificacionHabilitada = value;
                NotifyOfPropertyChange("ModificacionHabilitada");
            }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Metodo que realiza las inicializaciones necesarias
        /// </summary>
        private void Initialize()
        {
            // The date is set before the company so that the load triggered by selecting the
            // company and centre uses it. It is set through the field so that it starts no load of
            // its own.
            selectedPeriodo = DateTime.Now;
            // The field bypasses the setter, so the binding has to be notified by hand.
            NotifyOfPropertyChange("SelectedPeriodo");
            LoadEmpresas();
            // The user's company is matched by Id among the loaded companies. If it is not in the
            // list, FirstOrDefault returns null, the setter sees no change from null, and no load
            // happens.
            if (RalrolioUserProvider.GetCurrentUser().SelectedEmpresa != null)
            {
                SelectedEmpresa = Empresas.Where(x => x.Id == RalrolioUserProvider.GetCurrentUser().SelectedEmpresa.Id).FirstOrDefault();
            }
        }


        private void ActualizarListaTramos()
        {
            // The query runs off the calling thread. The continuation runs only on failure: it
            // restores the panel and the indicator, which would otherwise stay in the loading
            // state, and shows the innermost exception. A successful run resets them itself.
            Task.Run(() => { RunActualizarListaTramos(); }).ContinueWith(t =>
            {
                LoadingIndicatorVisible = false;
                GeneralPanelVisibility = Visibility.Visible;
                DisplayMessagesHelper.ShowMessageBoxError(t.Exception.GetBaseException());
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        private void RunActualizarListaTramos()
        {
            // While the query runs, the indicator is shown, the panel is hidden and the old rows
            // are cleared.
            LoadingIndicatorVisible = true;
            GeneralPanelVisibility = Visibility.Hidden;
            Tramos = null;
            // Without a company there is nothing to query.
            var tramolist = SelectedEmpresa != null ? NominasService.GetTramosDeCentro(SelectedEmpresa, SelectedCentro, SelectedPeriodo) : null;

            // A missing result becomes an empty list, so Tramos always receives a collection.
            if (tramolist == null)
            {
                tramolist = new List<TramoListadoDto>();
            }

            Tramos = new ObservableCollection<TramoListadoDto>(tramolist);

            // The Tramos setter has already filtered the rows; this second pass applies the same
            // SelectedTipoLiquidacion and gives the same rows.
            InitializeTramosFiltered();
            ModificacionHabilitada = (TramosFiltered != null && TramosFiltered.Count >= 0);
            LoadingIndicatorVisible = false;
            GeneralPanelVisibility = Visibility.Visible;
        }

        public void Handle(CalculoNominaDtoMessage message)
        {
            // Blocks the handling thread for 500 ms before starting the background reload.
            Thread.Sleep(500);
            ActualizarListaTramos();
        }

        /// <summary>
        /// Método que se ejecuta al cerrar la ventana para desuscribir el EventAggregator
        /// </summary>
        public override void OnCustomClose()
        {
            // This unsubscribes before the base close logic runs, so no further messages reach the
            // closing screen.
            EventAggregator.Unsubscribe(this);
            base.OnCustomClose();
        }


        /// <summary>
        /// Método para imprimir
        /// </summary>
        public void ClickImprimir()
        {
            // The report is resolved by the name ListadoTramosPeriodo from the Unity container,
            // with this screen's CultureCode passed as the cultureCode constructor argument.
            var report = ContainerBootstrapper.Container.Resolve<ReportBase>("ListadoTramosPeriodo",
                new ParameterOverride("cultureCode", CultureCode));

            if (TramosFiltered == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.ElijaUnaFicha);
                return;
            }
            // The report receives a copy of the filtered rows, so the selected liquidation type
            // applies to the printout too.
            report.DataSource = TramosFiltered.ToList();


            // This builds "code - name" and leaves blank any missing part; code 12 and name Norte
            // give "12 - Norte", and no company gives " - ".
            string Empresa = string.Format("{0} - {1}", SelectedEmpresa != null && !string.IsNullOrEmpty(SelectedEmpresa.Codigo) ? SelectedEmpresa.Codigo : string.Empty, SelectedEmpresa != null && !string.IsNullOrEmpty(SelectedEmpresa.NombreEmpresa) ? SelectedEmpresa.NombreEmpresa : string.Empty);
            report.Parameters["Empresa"].Value = Empresa;
            report.Parameters["Periodo"].Value = SelectedPeriodo;

            var parametrosreport = report.Parameters;
            // All parameters are hidden and prompting is turned off, so the preview opens with the
            // values set above without asking the user.
            foreach (Parameter pa in parametrosreport)
            {
                pa.Visible = false;
            }
            report.RequestParameters = false;

            // The print tool is disposed once the modal ribbon preview closes. The preview does
            // not save its window state and opens centred on the screen.
            using (var tool = new ReportPrintTool(report))
            {
                tool.PreviewForm.SaveState = false;
                ((System.Windows.Forms.Form)tool.PreviewForm).StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                tool.ShowRibbonPreviewDialog();
            }
        }

        /// <summary>
        /// Metodo de accion para el boton de exportar a excel
        /// </summary>
        public void ClickExportarExcel()
        {
            if (TramosFiltered != null)
            {
                var view = this.GetView() as ConsultaTramosPeriodoView;
                // Export needs the attached ConsultaTramosPeriodoView and its table view; without
                // them nothing happens and no message is shown.
                if (view != null && view.TramosTableView != null)
                {
                    MemoryStream stream = new MemoryStream();
                    XlsExportOptions options = new XlsExportOptions(TextExportMode.Text, false);

                    // Columns are best-fitted before the export so the XLS columns take the fitted
                    // widths. The grid is written as text into a memory stream.
                    view.TramosTableView.BestFitColumns();
                    view.TramosTableView.ExportToXls(stream, options);


                    // The file name is the ConsultaTramosPeriodo resource label followed by
                    // ".xls". ExcelManager.OpenExcel receives the stream together with that name.
                    string nombreFichero = string.Format("{0}{1}", Evolution.Laboral.Presentation.WPF.Resources.Labels.ConsultaTramosPeriodo, ".xls");

                    ExcelManager.OpenExcel(stream, nombreFichero);
                }
            }
            else
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.ElijaUnaFicha);
            }
        }
        #endregion
    }
}
