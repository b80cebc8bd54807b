/*
 * Loads, filters and acts on transfer and validation results for workers and work centres. One of
 * four option flags picks the source, and setting a flag to true starts a background load that
 * fills Resultados. The grid reads those rows through ResultadosView, whose filter keeps only rows
 * whose ExtraLog matches a checked status tag. All loads share one lock, so they run one after
 * another, and a failed load is reported through MostrarError. From a selected row, Navegar opens
 * or reuses a company-centre editor or a worker editor. Worker and centre messages from the
 * aggregator mark matching rows as reviewed and reload them in transfer mode, or just rerun the
 * validation in validation mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Traspaso;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Traspaso;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Unity;
using Unity.Resolution;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.Restricters;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Traspaso
{
    [AccessPermissionRestriction("AccesoResultadosTraspaso")]
    public class TraspasoResultadoViewModel : DXDockingScreen, ITraspasoResultadoViewModel
    {
        #region Constructor
        public TraspasoResultadoViewModel(ITraspasoResultadoService traspasoResultadoService, IEventAggregator eventAggregator, ITrabajadorService trabajadorService, IEmpresaLaboralService empresaLaboralService, IListadoService listadoService)
        {
            EventAggregator = eventAggregator;
            TraspasoResultadoService = traspasoResultadoService;
            TrabajadorService = trabajadorService;
            EmpresaLaboralService = empresaLaboralService;
            ListadoService = listadoService;
            // Subscribing registers this instance with the aggregator, through which the two
            // Handle methods receive worker and centre messages.
            EventAggregator.Subscribe(this);

            // Setting the flag through the property rather than the field runs its setter, so the
            // worker code column is shown and the worker transfer results start loading as soon as
            // the screen is built.
            OptionResultadoTraspasoTrabajadores = true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Holds the status tags currently checked. The three Filtro setters add and remove their
        /// tag in this same instance, and TraspasoResultadoFilter reads it. An empty list means
        /// every row is shown.
        /// </summary>
        private IList<string> filterView = new List<string>();
        private IList<TraspasoResultadoDto> resultados;
        private TraspasoResultadoDto selectedResultado;
        private bool filtroRevisar;
        private bool filtroRevisado;
        private bool filtroInformacion;
        private bool optionResultadoTraspasoTrabajadores;
        private bool optionResultadoTraspasoCentros;
        private bool optionValidacionTrabajadores;
        private bool optionValidacionCentros;
        private bool codigoTrabajadorVisible;
        private string trabajadorActual;
        private Visibility infoTrabajadorVisibility;
        private Visibility generalPanelVisibility;
        private bool loadingIndicatorVisible;
        /// <summary>
        /// Every background load holds this lock for its whole run, so two loads never fill
        /// Resultados or toggle the indicators at the same time.
        /// </summary>
        private readonly object cargaLock = new object();

        public IEventAggregator EventAggregator { get; set; }
        private ITrabajadorService TrabajadorService { get; set; }
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }
        private IListadoService ListadoService { get; set; }
        public ITraspasoResultadoService TraspasoResultadoService { get; set; }

        public IList<TraspasoResultadoDto> Resultados
        {
            get { return resultados; }
            set
            {
                if (value != resultados)
                {
                    resultados = value;
                    NotifyOfPropertyChange("Resultados");
                    // The new list is refreshed and ResultadosView is raised after the swap, so
                    // the grid filters the new items with the tags already checked.
                    ResultadosView.Refresh();
                    NotifyOfPropertyChange(() => ResultadosView);
                }
            }
        }

        public TraspasoResultadoDto SelectedResultado
        {
            get
            {
                return selectedResultado;
            }
            set
            {
                if (value != selectedResultado)
                {
                    selectedResultado = value;
                    NotifyOfPropertyChange("SelectedResultado");
                }
            }
        }

        public ICollectionView ResultadosView
        {
            get
            {
                // WPF keeps one default view per collection, so a new Resultados list yields a new
                // view. The filter is attached each time the view is read, so whichever view is
                // current is filtered.
                ICollectionView defaultView = CollectionViewSource.GetDefaultView(resultados);

                if (defaultView != null)
                {
                    defaultView.Filter = TraspasoResultadoFilter;
                }

                return defaultView;
            }
        }

        public IList<string> FilterView
        {
            get
            {
                return filterView;
            }
            set
            {
                filterView = value;
                NotifyOfPropertyChange("FilterView");
                // Raising ResultadosView makes the bound grid read the getter again, which
                // reattaches the filter and applies the changed tag list.
                NotifyOfPropertyChange(() => ResultadosView);
            }
        }

        /// <summary>
        /// Si el filtro Revisar es seleccionado
        /// </summary>
        public bool FiltroRevisar
        {
            get { return filtroRevisar; }
            set
            {
                if (value != filtroRevisar)
                {
                    filtroRevisar = value;
                    NotifyOfPropertyChange("FiltroRevisar");
                    if (filtroRevisar)
                    {
                        // The tag is added only when the flag flips to true and removed only when
                        // it flips back, so the list holds each tag at most once and one Remove
                        // clears it.
                        filterView.Add("REVISAR");
                    }
                    else
                    {
                        filterView.Remove("REVISAR");
                    }

                    // The list is reassigned to itself only to raise the FilterView and
                    // ResultadosView notifications. The instance stays the same.
                    FilterView = filterView;
                }
            }
        }

        /// <summary>
        /// Si el filtro Revisado es seleccionado
        /// </summary>
        public bool FiltroRevisado
        {
            get { return filtroRevisado; }
            set
            {
                if (value != filtroRevisado)
                {
                    filtroRevisado = value;
                    NotifyOfPropertyChange("FiltroRevisado");
                    if (filtroRevisado)
                    {
                        filterView.Add("REVISADO");
                    }
                    else
                    {
                        filterView.Remove("REVISADO");
                    }

                    FilterView = filterView;
                }
            }
        }

        /// <summary>
        /// Si el filtro Informacion es seleccionado
        /// </summary>
        public bool FiltroInformacion
        {
            get { return filtroInformacion; }
            set
            {
                if (value != filtroInformacion)
                {
                    filtroInformacion = value;
                    NotifyOfPropertyChange("FiltroInformacion");
                    if (filtroInformacion)
                    {
                        filterView.Add("INFO");
                    }
                    else
                    {
                        filterView.Remove("INFO");
                    }

                    FilterView = filterView;
                }
            }
        }
		/// <summary>
        /// Seleccionar Resultado de traspase de Trabajadores
        /// </summary>
        public bool OptionResultadoTraspasoTrabajadores
        {
            get
            {
                return optionResultadoTraspasoTrabajadores;
            }
            set
            {
                if (value != optionResultadoTraspasoTrabajadores)
                {
                    optionResultadoTraspasoTrabajadores = value;
                    NotifyOfPropertyChange("OptionResultadoTraspasoTrabajadores");
                    // Only a change to true starts a load, and clearing a flag does nothing. When
                    // the view switches options, the flag that was just set drives the reload.
                    if (optionResultadoTraspasoTrabajadores)
                    {
                        // The worker code column is shown in both worker modes and hidden in both
                        // centre modes.
                        CodigoTrabajadorVisible = true;
                        LoadResultadoTraspasoTrabajadores();
                    }
                }
            }
        }

        /// <summary>
        /// Seleccionar Resultado de traspase de Centros
        /// </summary>
        public bool OptionResultadoTraspasoCentros
        {
            get
            {
                return optionResultadoTraspasoCentros;
            }
            set
            {
                if (value != optionResultadoTraspasoCentros)
                {
                    optionResultadoTraspasoCentros = value;
                    NotifyOfPropertyChange("OptionResultadoTraspasoCentros");
                    if (optionResultadoTraspasoCentros)
                    {
                        CodigoTrabajadorVisible = false;
                        LoadResultadoTraspasoCentros();
                    }
                }
            }
        }

        /// <summary>
        /// Seleccionar Validación de Trabajadores
        /// </summary>
        public bool OptionValidacionTrabajadores
        {
            get
            {
                return optionValidacionTrabajadores;
            }
            set
            {
                if (value != optionValidacionTrabajadores)
                {
                    optionValidacionTrabajadores = value;
                    NotifyOfPropertyChange("OptionValidacionTrabajadores");
                    if (optionValidacionTrabajadores)
                    {
                        CodigoTrabajadorVisible = true;
                        LoadValidacionTrabajadores();
                    }
                }
            }
        }

        /// <summary>
        /// Seleccionar Validación de Centros
        /// </summary>
        public bool OptionValidacionCentros
        {
            get
            {
                return optionValidacionCentros;
            }
            set
            {
                if (value != optionValidacionCentros)
                {
                    optionValidacionCentros = value;
                    NotifyOfPropertyChange("OptionValidacionCentros");
                    if (optionValidacionCentros)
                    {
                        CodigoTrabajadorVisible = false;
                        LoadValidacionCentros();
                    }
                }
            }
        }

        /// <summary>
        /// Visibilidad Columna Código Trabajador
        /// </summary>
        public bool CodigoTrabajadorVisible
        {
            get
            {
                return codigoTrabajadorVisible;
            }
            set
            {
                if (value != codigoTrabajadorVisible)
                {
                    codigoTrabajadorVisible = value;
                    NotifyOfPropertyChange("CodigoTrabajadorVisible");
                }
            }
        }

        public string TrabajadorActual
        {
            get
            {
                return trabajadorActual;
            }
            set
            {
                // Progress text written by the validation loops for each worker or centre as it is
                // checked, and cleared before each validation run starts.
                trabajadorActual = value;
                NotifyOfPropertyChange("TrabajadorActual");
            }
        }

        /// <summary>
        /// Visible only while a validation run is in progress. Every other load, and MostrarError,
        /// collapses it.
        /// </summary>
        public Visibility InfoVisibility
        {
            get
            {
                return infoTrabajadorVisibility;
            }
            set
            {
                infoTrabajadorVisibility = value;
                NotifyOfPropertyChange("InfoVisibility");
            }
        }

        public Visibility GeneralPanelVisibility
        {
            get
            {
                return generalPanelVisibility;
            }
            set
            {
                generalPanelVisibility = value;
                NotifyOfPropertyChange("GeneralPanelVisibility");
            }
        }

        public bool LoadingIndicatorVisible
        {
            get
            {
                return loadingIndicatorVisible;
            }
            set
            {
                loadingIndicatorVisible = value;
                NotifyOfPropertyChange("LoadingIndicatorVisible");
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Cargar el Resultado del traspase de Trabajadores
        /// </summary>
        private void LoadResultadoTraspasoTrabajadores()
        {
            // Se lanza Task OBLIGATORIO. Loads run one at a time, so one asked for while another
            // runs starts when it ends, and its results and indicator are the ones that stay.
            Task.Run(() => { lock (cargaLock) RunLoadResultadoTraspasoTrabajadores(); }).ContinueWith(MostrarError, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// When a load's task fails: hides the loading indicator and the progress text, shows the
        /// panel again and the error to the user.
        /// </summary>
        private void MostrarError(Task tarea)
        {
            LoadingIndicatorVisible = false;
            GeneralPanelVisibility = Visibility.Visible;
            InfoVisibility = Visibility.Collapsed;
            // GetBaseException unwraps the faulted task's AggregateException, so the message shown
            // is the innermost error.
            DisplayMessagesHelper.ShowMessageBoxError(tarea.Exception.GetBaseException());
        }

        /// <summary>
        /// Lanzar el Metodo para el Resultado del traspase de Trabajadores
        /// </summary>
        private void RunLoadResultadoTraspasoTrabajadores()
        {
            // The progress line is collapsed because this load makes a single service call and has
            // no per-item progress to report.
            InfoVisibility = Visibility.Collapsed;

            LoadingIndicatorVisible = true;

            // Hidden, not Collapsed, keeps the panel's layout space while the indicator shows.
            GeneralPanelVisibility = Visibility.Hidden;

            // This runs on a pool thread under cargaLock. If it throws, the two lines below are
            // skipped and MostrarError restores the indicator and the panel.
            Resultados = TraspasoResultadoService.GetResultadoTraspasoTrabajadores();

            LoadingIndicatorVisible = false;

            GeneralPanelVisibility = Visibility.Visible;

        }

        /// <summary>
        /// Cargar el Resultado del traspase de Centros
        /// </summary>
        private void LoadResultadoTraspasoCentros()
        {
            // Se lanza Task OBLIGATORIO
            Task.Run(() => { lock (cargaLock) RunLoadResultadoTraspasoCentros(); }).ContinueWith(MostrarError, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Lanzar el Metodo para el Resultado del traspase de Centros
        /// </summary>
        private void RunLoadResultadoTraspasoCentros()
        {
            // Same sequence as the worker transfer load, fed by the centre transfer results. The
            // option setter has already hidden the worker code column.
            InfoVisibility = Visibility.Collapsed;

            LoadingIndicatorVisible = true;

            GeneralPanelVisibility = Visibility.Hidden;

            Resultados = TraspasoResultadoService.GetResultadoTraspasoCentros();

            LoadingIndicatorVisible = false;

            GeneralPanelVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Cargar el Resultado de la Validación de Trabajadores
        /// </summary>
        private void LoadValidacionTrabajadores()
        {
            // The progress text is cleared on the calling thread before the task starts, so the
            // previous run's last message is gone when the progress line appears.
            TrabajadorActual = string.Empty;
            // Se lanza Task OBLIGATORIO
            Task.Run(() => { lock (cargaLock) RunLoadValidacionTrabajadores(); }).ContinueWith(MostrarError, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Lanzar el Metodo para el Resultado de la Validación de trabajadores
        /// </summary>
        private void RunLoadValidacionTrabajadores()
        {
            // Unlike the transfer loads, validation shows the progress line, and the loop below
            // rewrites it for each worker before validating that worker.
            InfoVisibility = Visibility.Visible;

            LoadingIndicatorVisible = true;

            GeneralPanelVisibility = Visibility.Hidden;

            // Results are gathered in a local list and published once at the end, so the grid
            // never sees a half-built list.
            IList<TraspasoResultadoDto> listaResultados = new List<TraspasoResultadoDto>();

            IList<TrabajadorDto> listaTrabajadores = TrabajadorService.GetTrabajadores();
            foreach (TrabajadorDto trabajadorDto in listaTrabajadores)
            {
                // For example, worker code 15 with names N, A1 and A2 produces 'Validando', then
                // the Trabajador label, then '- 15 N A1 A2'.
                TrabajadorActual = string.Format("{0} {1} - {2} {3} {4} {5}",
                    "Validando",
                    Labels.Trabajador,
                    trabajadorDto.CodigoTrabajador,
                    trabajadorDto.Nombre,
                    trabajadorDto.Apellido,
                    trabajadorDto.SegundoApellido);

                TraspasoResultadoDto traspasoResultadoDto =
                    TraspasoResultadoService.ValidarTrabajador(trabajadorDto);

                // ValidarTrabajador may return null, and such a worker adds no row. An empty
                // worker list leaves Resultados as an empty list.
                if (traspasoResultadoDto != null)
                {
                    listaResultados.Add(traspasoResultadoDto);
                }
            }

            Resultados = listaResultados;

            LoadingIndicatorVisible = false;

            GeneralPanelVisibility = Visibility.Visible;

            // The progress line is collapsed here only when the run succeeds. When it fails,
            // MostrarError collapses it.
            InfoVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Cargar el Resultado de la Validación de Centros
        /// </summary>
        private void LoadValidacionCentros()
        {
            TrabajadorActual = string.Empty;
            // Se lanza Task OBLIGATORIO
            Task.Run(() => { lock (cargaLock) RunLoadValidacionCentros(); }).ContinueWith(MostrarError, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Lanzar el Metodo para el Resultado de la Validación de Centros
        /// </summary>
        private void RunLoadValidacionCentros()
        {
            InfoVisibility = Visibility.Visible;

            LoadingIndicatorVisible = true;

            GeneralPanelVisibility = Visibility.Hidden;

            IList<TraspasoResultadoDto> listaResultados = new List<TraspasoResultadoDto>();

            // Both arguments are passed as null. Each company in the listing carries its own list
            // of centres, which the inner loop walks.
            IList<EmpresaLaboralListadoDto> listado = ListadoService.GetEmpresasCentros(null, null);

            foreach (EmpresaLaboralListadoDto empresaLaboral in listado)
            {
                IList<CentroListadoDto> listadoCentros = empresaLaboral.Centros;

                foreach (CentroListadoDto centroListado in listadoCentros)
                {
                    // The full centre is loaded by centre id and company id. Its Codigo feeds the
                    // progress text, and the whole DTO goes to ValidarCentro together with the
                    // company code.
                    CentroDto centroDto = EmpresaLaboralService.GetCentro(centroListado.Id, empresaLaboral.Id);

                    // For example, company code 3, centre code 2 and company name N produce
                    // 'Validando', then the Centro label, then '- 3.2 N'.
                    TrabajadorActual = string.Format("{0} {1} - {2}.{3} {4}",
                        "Validando",
                        Labels.Centro,
                        empresaLaboral.CodigoEmpresa,
                        centroDto.Codigo,
                        empresaLaboral.NombreEmpresa);

                    TraspasoResultadoDto traspasoResultadoDto =
                        TraspasoResultadoService.ValidarCentro(centroDto, empresaLaboral.CodigoEmpresa);

                    // As with workers, a null result adds no row.
                    if (traspasoResultadoDto != null)
                    {
                        listaResultados.Add(traspasoResultadoDto);
                    }
                }
            }

            Resultados = listaResultados;

            LoadingIndicatorVisible = false;

            GeneralPanelVisibility = Visibility.Visible;

            InfoVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Marks each given row as reviewed and saves it, one service call per row. An empty list
        /// saves nothing. The Handle methods call this before they start the reload.
        /// </summary>
        private void Save(IList<TraspasoResultadoDto> resultadosRevisados)
        {
            foreach (TraspasoResultadoDto traspasoResultadoDto in resultadosRevisados)
            {
                traspasoResultadoDto.Revisado = true;
                TraspasoResultadoService.SaveOrUpdate(traspasoResultadoDto);
            }
        }

        /// <summary>
        /// Rows that are not TraspasoResultadoDto items always pass, and so does every row when
        /// FilterView is null or empty. Otherwise a row passes only if its ExtraLog equals a
        /// checked tag. For example, with REVISAR and INFO checked, a row whose ExtraLog is
        /// REVISADO is hidden.
        /// </summary>
        private bool TraspasoResultadoFilter(object item)
        {
            TraspasoResultadoDto traspasoResultado = item as TraspasoResultadoDto;
            if (traspasoResultado == null)
            {
                return true;
            }
            if (FilterView == null)
            {
                return true;
            }
            if (FilterView.Count <= 0)
            {
                return true;
            }

            return (FilterView.Contains(traspasoResultado.ExtraLog));
        }

        /// <summary>
        /// Accede por los generales Empresa Laboral/Trabajador
        /// </summary>
        public void Navegar()
        {
            // A row with company, centre and worker codes opens the worker. A row with company and
            // centre codes but no worker code opens the centre. Any other row, or no selection,
            // does nothing.
            if (SelectedResultado != null)
            {
                if (SelectedResultado.CodigoEmpresa != null && SelectedResultado.CodigoCentro != null &&
                    SelectedResultado.CodigoTrabajador != null)
                {
                    OpenTrabajador();
                }
                else if (SelectedResultado.CodigoEmpresa != null && SelectedResultado.CodigoCentro != null)
                {
                    OpenCentro();
                }
            }
        }

        private void OpenCentro()
        {
            // An already open company editor is looked up by key so that it is reused instead of a
            // second one being opened.
            IScreen dxScreen = Conductor.GetScreenByKey("EditEmpresaLaboralViewModel");
            int? idEmpresaLaboral = EmpresaLaboralService.GetIdEmpresaLaboral(SelectedResultado.CodigoEmpresa);
            int? idCentro = null;
            // If the company code or the centre code resolves to no id, nothing is opened.
            if (idEmpresaLaboral != null)
            {
                idCentro = EmpresaLaboralService.GetIdCentro(idEmpresaLaboral.Value, SelectedResultado.CodigoCentro);
                if (idCentro != null)
                {
                    EmpresaLaboralDto empresaLaboraDto = EmpresaLaboralService.GetById(idEmpresaLaboral.Value);
                    CentroDto centroDto = EmpresaLaboralService.GetCentro(idCentro.Value, idEmpresaLaboral.Value);
                    // The centre is set as the company DTO's SelectedCentro and is also passed
                    // separately to the editor.
                    empresaLaboraDto.SelectedCentro = centroDto;
                    if (dxScreen == null)
                    {
                        OpenDetalleCentro(empresaLaboraDto, centroDto);
                    }
                    else
                    {
                        ChangeDetalleCentro(dxScreen, empresaLaboraDto, centroDto);
                    }
                }
            }
        }

        private void OpenDetalleCentro(EmpresaLaboralDto empresa, CentroDto centro)
        {
            // Unity resolves the editor registered under the class name and overrides the
            // constructor parameters named currentItem and selectedCentro, so those names must
            // match the editor's constructor.
            EditEmpresaLaboralViewModel dxScreen =
                ContainerBootstrapper.Container.Resolve<DXDockingScreen>
                (typeof(EditEmpresaLaboralViewModel).Name, new ParameterOverride("currentItem", empresa), new ParameterOverride("selectedCentro", centro)) as EditEmpresaLaboralViewModel;

            // The new editor receives this screen's CloseAction.
            dxScreen.SetCloseAction(CloseAction);

            Conductor.ActivateItem(dxScreen);

            // Subscribes this instance again after the editor opens. The Caliburn aggregator
            // ignores an instance that is already subscribed.
            EventAggregator.Subscribe(this);
        }

        private void ChangeDetalleCentro(IScreen dxScreen, EmpresaLaboralDto empresa, CentroDto centro)
        {
            // The screen found under the key is of another type, so navigation stops with a
            // translated error.
            if (!(dxScreen is EditEmpresaLaboralViewModel))
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ViewModelNoCorrecto"));
            }
            EditEmpresaLaboralViewModel viewModel = (EditEmpresaLaboralViewModel)dxScreen;
            // The editor is activated first, so any prompt about unsaved changes appears over it.
            Conductor.ActivateItem(viewModel);
            // si el viewmodel actual, esta modificado, avisamos
            if (viewModel.SelectedItem != null)
            {
                if (viewModel.SelectedItem.HasChangesWithAggregates)
                {
                    // If the user declines to discard unsaved edits, the editor keeps its current
                    // company and the new one is not loaded.
                    if (!viewModel.AskCancelChanges())
                    {
                        // no queremos cancelar los cambios realizados aún, por ello salimos
                        return;
                    }
                }
            }
            // cambiamos los valores del viewmodel
            viewModel.SelectedItem = empresa;
            viewModel.SelectedCentro = centro;
        }

        public void OpenTrabajador()
        {
            // Unlike OpenCentro, only the company id is checked here. The worker is then looked up
            // and sent either to an open worker editor or to a new one.
            int? idEmpresaLaboral = EmpresaLaboralService.GetIdEmpresaLaboral(SelectedResultado.CodigoEmpresa);
            if (idEmpresaLaboral != null)
            {
                EmpresaLaboralDto empresaLaboraDto = EmpresaLaboralService.GetById(idEmpresaLaboral.Value);
                // The worker is looked up by the company's Empresa together with the worker code
                // shown in the row.
                TrabajadorDto trabajador = TrabajadorService.GetTrabajadorByCode(empresaLaboraDto.Empresa, selectedResultado.CodigoTrabajador);
                // An open worker editor is found by key and reused if present.
                var dxScreen =
                    Conductor.GetScreenByKey(
                        "EditTrabajadorViewModel");
                if (dxScreen != null)
                {
                    ChangeDetalleTrabajador(dxScreen, trabajador);
                }
                else
                {
                    OpenDetalleTrabajador(trabajador);
                }
            }
        }

        private void OpenDetalleTrabajador(TrabajadorDto trabajadorDto)
        {
            // Same Unity resolve as for the centre editor, with only currentItem overridden.
            EditTrabajadorViewModel dxScreen =
                ContainerBootstrapper.Container.Resolve<DXDockingScreen>
                (typeof(EditTrabajadorViewModel).Name, new ParameterOverride("currentItem", trabajadorDto)) as EditTrabajadorViewModel;

            dxScreen.SetCloseAction(CloseAction);

            Conductor.ActivateItem(dxScreen);

            EventAggregator.Subscribe(this);
        }

        private void ChangeDetalleTrabajador(IScreen dxScreen, TrabajadorDto trabajadorDto)
        {
            if (!(dxScreen is EditTrabajadorViewModel))
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ViewModelNoCorrecto"));
            }
            EditTrabajadorViewModel viewModel = (EditTrabajadorViewModel)dxScreen;
            Conductor.ActivateItem(viewModel);
            // si el viewmodel actual, esta modificado, avisamos
            if (viewModel.SelectedItem != null)
            {
                if (viewModel.SelectedItem.HasChangesWithAggregates)
                {
                    // Declining to discard changes keeps the editor on its current worker.
                    if (!viewModel.AskCancelChanges())
                    {
                        // no queremos cancelar los cambios realizados aún, por ello salimos
                        return;
                    }
                }
            }
            // cambiamos los valores del viewmodel
            viewModel.SelectedItem = trabajadorDto;
        }

        #endregion

        #region Interfaces impl.

        /// <summary>
        /// Punto de conexión con la aplicación que informa al layout de que se ha producido 
        /// un evento que afecta al módulo de Ficha de Empresa y sus derivados.
        /// </summary>
        /// <param name="message">Mensaje de información asociado al evento generado.</param>
        public void Handle(TrabajadorDtoMessage message)
        {
            if (message.Dto != null)
            {
                TrabajadorDto trabajadorDto = message.Dto as TrabajadorDto;
                if (trabajadorDto != null)
                {
                    // Selects the rows this message concerns: the same company code as the
                    // worker's company, a non-empty centre code and the same worker code. For
                    // example, worker 15 of company 3 matches the row (3, centre 2, 15) but not
                    // the row (3, no centre, 15).
                    IList<TraspasoResultadoDto> listaResultados = Resultados.Where(x => x.CodigoEmpresa == trabajadorDto.Empresa.Empresa.Codigo &&
                        !string.IsNullOrEmpty(x.CodigoCentro) &&
                        x.CodigoTrabajador == trabajadorDto.CodigoTrabajador).ToList();
                    // In transfer mode the matched rows are marked reviewed and saved, then the
                    // list is reloaded. In validation mode the validation is simply rerun. In the
                    // centre modes the message changes nothing.
                    if (OptionResultadoTraspasoTrabajadores)
                    {
                        Save(listaResultados);
                        LoadResultadoTraspasoTrabajadores();
                    }
                    if (OptionValidacionTrabajadores)
                    {
                        LoadValidacionTrabajadores();
                    }
                }
            }
        }

        public void Handle(CentroDtoMessage message)
        {
            if (message.Dto != null)
            {
                CentroDto centroDto = message.Dto as CentroDto;
                if (centroDto != null)
                {
                    // Selects centre rows only: the company code carried by the message, the same
                    // centre code and no worker code. For example, a message for company 3 and
                    // centre 2 matches (3, 2, null) but not (3, 2, 15).
                    IList<TraspasoResultadoDto> listaResultados = Resultados.Where(x => x.CodigoEmpresa == message.CodigoEmpresa &&
                        x.CodigoCentro == centroDto.Codigo &&
                        x.CodigoTrabajador == null).ToList();
                    // Mirrors the worker handler: transfer mode saves the matches and reloads, and
                    // validation mode only revalidates.
                    if (OptionResultadoTraspasoCentros)
                    {
                        Save(listaResultados);
                        LoadResultadoTraspasoCentros();
                    }
                    if (OptionValidacionCentros)
                    {
                        LoadValidacionCentros();
                    }
                }
            }
        }

        /// <summary>
        /// Counts clicks on the layout for the life of this view model. Nothing resets it.
        /// </summary>
        private int NumeroClicks { get; set; }

        public void ClickLayout(MouseButtonEventArgs e)
        {
            NumeroClicks++;
            // From the eleventh click on, every click opens the Excel import dialog.
            if (NumeroClicks > 10)
            {
                ImportacionExcelViewModel importacionExcelViewModel = new ImportacionExcelViewModel();
                // The window manager comes from the container. Its ShowDialog opens the import
                // view model as a modal window.
                IWindowManager manager = ContainerBootstrapper.Resolve<IWindowManager>();
                manager.ShowDialog(importacionExcelViewModel as object);
            }
        }
        #endregion
    }
}
