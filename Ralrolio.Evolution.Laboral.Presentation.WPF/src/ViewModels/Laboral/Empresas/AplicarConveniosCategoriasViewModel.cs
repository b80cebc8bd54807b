/*
 * Drives a screen that applies a convenio and its categorias to selected empresas, centros and
 * trabajadores, with one boolean option for each kind of data to update or keep. Choosing the
 * period or the convenio reloads the empresas, a convenio change also reloads its categorias, and
 * a categoria change rebuilds the worker list filtered to that categoria's code and year. The
 * empresa and centro listeners add or remove workers in the shared Trabajadores and
 * TrabajadoresFiltrados collections as selections change. They use the base class's
 * BlockEmpresasSelectAll and BlockCentrosSelectAll flags to decide when to load. Saving asks for
 * confirmation, then on a background task validates the selections and calls
 * ConvenioService.ActualizarConvenioYCategorias once per selected empresa, passing every option
 * flag.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// Screen state for applying a convenio, marked with the AccessPermissionRestriction attribute
    /// and the permission key shown; the empresa, centro and trabajador grids and their selection
    /// plumbing come from the base view model.
    /// </summary>
    [AccessPermissionRestriction("AccesoActualizarConvenio")]
    public class AplicarConveniosCategoriasViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel, IAplicarConveniosCategoriasViewModel
    {
        #region Constructors

        /// <summary>
        /// The listado service is handed to the base class, and this class later reaches it through
        /// the inherited ListadoService property to fetch empresas and workers.
        /// </summary>
        public AplicarConveniosCategoriasViewModel(IWindowManager windowManager,
                                                   IListadoService listadoService,
                                                   IConvenioService convenioService,
                                                   ICategoriaService categoriaService)
            : base(listadoService, null, null)
        {
            WindowManager = windowManager;
            ConvenioService = convenioService;
            CategoriaService = categoriaService;

            // Two keep-options start checked, so a fresh screen already satisfies both
            // TieneSeleccionadoOpcionesEmpresa and TieneSeleccionadoOpcionesTrabajador; Validate
            // reports that no option is chosen only after the user clears these.
            MantenerDatosJornadaHabitualCategoriaEmpresa = true;
            MantenerDatosNoInformadosCategoriaTrabajador = true;
        }

        #endregion

        #region Properties

        #region Comunes

        private IWindowManager WindowManager { get; set; }

        private IConvenioService ConvenioService { get; set; }

        private ICategoriaService CategoriaService { get; set; }

        #endregion

        #region Filtros
        /// <summary>
        /// Whatever day is chosen, the stored period is widened to the month containing it, using
        /// the StartOfMonth and EndOfMonth helpers for the two bounds.
        /// </summary>
        public override DateTime PeriodoInicial
        {
            get
            {
                return base.PeriodoInicial;
            }
            set
            {
                // Both bounds are written to the fields directly, so the change notifications
                // below are raised by hand.
                periodoInicial = value.StartOfMonth();
                periodoFinal = value.EndOfMonth();

                NotifyOfPropertyChange("PeriodoInicial");
                NotifyOfPropertyChange(() => periodoFinal);
                // Empresas are reloaded on a separate task that is not awaited, so the setter
                // returns before the new empresa list is in place.
                Task.Factory.StartNew(() =>
                {
                    LoadEmpresas();
                });
            }
        }

        /// <summary>
        /// Loaded from ConvenioService on first read and cached for the lifetime of the view model;
        /// later reads do not query the service again.
        /// </summary>
        private IList<ConvenioListDto> convenios;
        public IList<ConvenioListDto> Convenios
        {
            get
            {
                if (convenios == null) convenios = ConvenioService.GetAll();
                return convenios;
            }
        }

        private ConvenioListDto convenio;
        public ConvenioListDto Convenio
        {
            get
            {
                return convenio;
            }
            // A new convenio reloads the empresas on the calling thread, then starts
            // LoadCategorias on the thread pool without awaiting it; LoadCategorias clears
            // Categoria, and that setter rebuilds the worker list for the new convenio.
            set
            {
                if (value != convenio)
                {
                    convenio = value;
                    NotifyOfPropertyChange("Convenio");
                    LoadEmpresas();
                    Task.Run(async () => await LoadCategorias());
                }
            }
        }

        private ObservableCollection<CategoriaDto> categorias;
        public ObservableCollection<CategoriaDto> Categorias
        {
            get
            {
                return categorias;
            }
            set
            {
                if (value != categorias)
                {
                    categorias = value;
                    NotifyOfPropertyChange("Categorias");
                }
            }
        }

        private CategoriaDto categoria;
        public CategoriaDto Categoria
        {
            get
            {
                return categoria;
            }
            // Picking a specific categoria turns the apply-to-all option off and disables it
            // through IsEnableActualizarTodasLasCategorias. Clearing it back to null re-enables
            // that option but leaves it off. In every case the worker list is rebuilt to match the
            // new filter.
            set
            {
                if (value != categoria)
                {
                    categoria = value;
                    NotifyOfPropertyChange("Categoria");
                    NotifyOfPropertyChange(() => IsEnableActualizarTodasLasCategorias);

                    if (value != null)
                    {
                        ActualizarTodasLasCategorias = false;
                    }

                    UpdateTrabajadores();
                }
            }
        }

        /// <summary>
        /// Categoria code as an int so it can be compared with each worker's CodigoCategoria; null
        /// when no categoria is chosen, and then the worker queries skip the categoria comparison.
        /// </summary>
        public int? CodigoCategoria
        {
            get
            {
                if (Categoria == null) return null;

                return Convert.ToInt32(Categoria.Codigo);
            }
        }

        /// <summary>
        /// Year part of the categoria key; a worker matches only when both its code and its year
        /// equal these two values.
        /// </summary>
        public int? AnyoCategoria
        {
            get
            {
                if (Categoria == null) return null;

                return Convert.ToInt32(Categoria.Anyo);
            }
        }

        /// <summary>
        /// When true, RunClickGuardar sends every loaded categoria instead of only the selected
        /// one.
        /// </summary>
        private bool actualizarTodasLasCategorias;
        public bool ActualizarTodasLasCategorias
        {
            get { return actualizarTodasLasCategorias; }
            set
            {
                if (value != actualizarTodasLasCategorias)
                {
                    actualizarTodasLasCategorias = value;
                    NotifyOfPropertyChange("ActualizarTodasLasCategorias");
                }
            }
        }

        /// <summary>
        /// The apply-to-all choice is offered only while no single categoria is selected, matching
        /// the setter of Categoria, which forces it off.
        /// </summary>
        public bool IsEnableActualizarTodasLasCategorias
        {
            get
            {
                return Categoria == null;
            }
        }

        #endregion

        #region Actualizar Empresa

        /// <summary>
        /// Each Actualizar or Mantener flag in this group only stores the user's choice.
        /// RunClickGuardar passes them unchanged to ActualizarConvenioYCategorias, and
        /// TieneSeleccionadoOpcionesEmpresa ORs them for Validate.
        /// </summary>
        private bool actualizarDatosConceptosSalarialesEmpresa;
        public bool ActualizarDatosConceptosSalarialesEmpresa
        {
            get { return actualizarDatosConceptosSalarialesEmpresa; }
            set
            {
                if (value != actualizarDatosConceptosSalarialesEmpresa)
                {
                    actualizarDatosConceptosSalarialesEmpresa = value;
                    NotifyOfPropertyChange("ActualizarDatosConceptosSalarialesEmpresa");
                }
            }
        }

        private bool actualizarDatosPagasExtrasEmpresa;
        public bool ActualizarDatosPagasExtrasEmpresa
        {
            get { return actualizarDatosPagasExtrasEmpresa; }
            set
            {
                if (value != actualizarDatosPagasExtrasEmpresa)
                {
                    actualizarDatosPagasExtrasEmpresa = value;
                    NotifyOfPropertyChange("ActualizarDatosPagasExtrasEmpresa");
                }
            }
        }

        private bool actualizarDatosCategoriaEmpresa;
        public bool ActualizarDatosCategoriaEmpresa
        {
            get { return actualizarDatosCategoriaEmpresa; }
            set
            {
                if (value != actualizarDatosCategoriaEmpresa)
                {
                    actualizarDatosCategoriaEmpresa = value;
                    NotifyOfPropertyChange("ActualizarDatosCategoriaEmpresa");
                }
            }
        }

        private bool actualizarDatosGarantiasITEmpresa;
        public bool ActualizarDatosGarantiasITEmpresa
        {
            get { return actualizarDatosGarantiasITEmpresa; }
            set
            {
                if (value != actualizarDatosGarantiasITEmpresa)
                {
                    actualizarDatosGarantiasITEmpresa = value;
                    NotifyOfPropertyChange("ActualizarDatosGarantiasITEmpresa");
                }
            }
        }

        private bool mantenerDatosJornadaHabitualCategoriaEmpresa;
        public bool MantenerDatosJornadaHabitualCategoriaEmpresa
        {
            get { return mantenerDatosJornadaHabitualCategoriaEmpresa; }
            set
            {
                if (value != mantenerDatosJornadaHabitualCategoriaEmpresa)
                {
                    mantenerDatosJornadaHabitualCategoriaEmpresa = value;
                    NotifyOfPropertyChange("MantenerDatosJornadaHabitualCategoriaEmpresa");
                }
            }
        }

        private bool mantenerImportesMayorCuantiaCategoriaEmpresa;
        public bool MantenerImportesMayorCuantiaCategoriaEmpresa
        {
            get { return mantenerImportesMayorCuantiaCategoriaEmpresa; }
            set
            {
                if (value != mantenerImportesMayorCuantiaCategoriaEmpresa)
                {
                    mantenerImportesMayorCuantiaCategoriaEmpresa = value;
                    NotifyOfPropertyChange("MantenerImportesMayorCuantiaCategoriaEmpresa");
                }
            }
        }

        private bool actualizarDatosGeneralesEmpresa;
        public bool ActualizarDatosGeneralesEmpresa
        {
            get { return actualizarDatosGeneralesEmpresa; }
            set
            {
                if (value != actualizarDatosGeneralesEmpresa)
                {
                    actualizarDatosGeneralesEmpresa = value;
                    NotifyOfPropertyChange("ActualizarDatosGeneralesEmpresa");
                }
            }
        }

        private bool mantenerDatosNoInformadosConvenioEmpresa;
        public bool MantenerDatosNoInformadosConvenioEmpresa
        {
            get { return mantenerDatosNoInformadosConvenioEmpresa; }
            set
            {
                if (value != mantenerDatosNoInformadosConvenioEmpresa)
                {
                    mantenerDatosNoInformadosConvenioEmpresa = value;
                    NotifyOfPropertyChange("MantenerDatosNoInformadosConvenioEmpresa");
                }
            }
        }

        #endregion

        #region Actualizar Trabajador

        /// <summary>
        /// Worker-side flags, ORed by TieneSeleccionadoOpcionesTrabajador; while any of them is
        /// true and a worker list exists, Validate requires at least one selected worker.
        /// </summary>
        private bool actualizarDatosConceptosSalarialesTrabajador;
        public bool ActualizarDatosConceptosSalarialesTrabajador
        {
            get { return actualizarDatosConceptosSalarialesTrabajador; }
            set
            {
                if (value != actualizarDatosConceptosSalarialesTrabajador)
                {
                    actualizarDatosConceptosSalarialesTrabajador = value;
                    NotifyOfPropertyChange("ActualizarDatosConceptosSalarialesTrabajador");
                }
            }
        }

        private bool actualizarDatosPagasExtrasTrabajador;
        public bool ActualizarDatosPagasExtrasTrabajador
        {
            get { return actualizarDatosPagasExtrasTrabajador; }
            set
            {
                if (value != actualizarDatosPagasExtrasTrabajador)
                {
                    actualizarDatosPagasExtrasTrabajador = value;
                    NotifyOfPropertyChange("ActualizarDatosPagasExtrasTrabajador");
                }
            }
        }

        private bool actualizarDatosAntiguedadTrabajador;
        public bool ActualizarDatosAntiguedadTrabajador
        {
            get { return actualizarDatosAntiguedadTrabajador; }
            set
            {
                if (value != actualizarDatosAntiguedadTrabajador)
                {
                    actualizarDatosAntiguedadTrabajador = value;
                    NotifyOfPropertyChange("ActualizarDatosAntiguedadTrabajador");
                }
            }
        }

        private bool actualizarDatosJornadaHabitualTrabajador;
        public bool ActualizarDatosJornadaHabitualTrabajador
        {
            get { return actualizarDatosJornadaHabitualTrabajador; }
            set
            {
                if (value != actualizarDatosJornadaHabitualTrabajador)
                {
                    actualizarDatosJornadaHabitualTrabajador = value;
                    NotifyOfPropertyChange("ActualizarDatosJornadaHabitualTrabajador");
                }
            }
        }

        /// <summary>
        /// Besides being sent to the service, this flag makes UpdateTrabajadores and ListenerCentro
        /// also load inactive workers and preselect them; with it off, the next full rebuild
        /// removes entries of the previous list marked IsBaja.
        /// </summary>
        private bool actualizarTrabajadoresBaja;
        public bool ActualizarTrabajadoresBaja
        {
            get { return actualizarTrabajadoresBaja; }
            set
            {
                if (value != actualizarTrabajadoresBaja)
                {
                    actualizarTrabajadoresBaja = value;
                    NotifyOfPropertyChange("ActualizarTrabajadoresBaja");
                }
            }
        }
        
        private bool mantenerImportesMayorCuantiaCategoriaTrabajador;
        public bool MantenerImportesMayorCuantiaCategoriaTrabajador
        {
            get { return mantenerImportesMayorCuantiaCategoriaTrabajador; }
            set
            {
                if (value != mantenerImportesMayorCuantiaCategoriaTrabajador)
                {
                    mantenerImportesMayorCuantiaCategoriaTrabajador = value;
                    NotifyOfPropertyChange("MantenerImportesMayorCuantiaCategoriaTrabajador");
                }
            }
        }

        private bool actualizarDatosNoInformadosTrabajador;
        public bool ActualizarDatosNoInformadosTrabajador
        {
            get { return actualizarDatosNoInformadosTrabajador; }
            set
            {
                if (value != actualizarDatosNoInformadosTrabajador)
                {
                    actualizarDatosNoInformadosTrabajador = value;
                    NotifyOfPropertyChange("ActualizarDatosNoInformadosTrabajador");
                }
            }
        }

        private bool mantenerDatosNoInformadosCategoriaTrabajador;
        public bool MantenerDatosNoInformadosCategoriaTrabajador
        {
            get { return mantenerDatosNoInformadosCategoriaTrabajador; }
            set
            {
                if (value != mantenerDatosNoInformadosCategoriaTrabajador)
                {
                    mantenerDatosNoInformadosCategoriaTrabajador = value;
                    NotifyOfPropertyChange("MantenerDatosNoInformadosCategoriaTrabajador");
                }
            }
        }
        #endregion

        /// <summary>
        /// True when any empresa option is on; together with its worker counterpart it decides
        /// whether Validate lets the save go ahead.
        /// </summary>
        public bool TieneSeleccionadoOpcionesEmpresa
        {
            get
            {
                return ActualizarDatosConceptosSalarialesEmpresa ||
                        ActualizarDatosPagasExtrasEmpresa ||
                        ActualizarDatosCategoriaEmpresa ||
                        ActualizarDatosGarantiasITEmpresa ||
                        MantenerDatosJornadaHabitualCategoriaEmpresa ||
                        MantenerImportesMayorCuantiaCategoriaEmpresa ||
                        ActualizarDatosGeneralesEmpresa ||
                        MantenerDatosNoInformadosConvenioEmpresa;
            }
        }

        public bool TieneSeleccionadoOpcionesTrabajador
        {
            get
            {
                return ActualizarDatosPagasExtrasTrabajador ||
                        ActualizarDatosConceptosSalarialesTrabajador ||
                        ActualizarDatosNoInformadosTrabajador ||
                        ActualizarDatosJornadaHabitualTrabajador ||
                        MantenerDatosNoInformadosCategoriaTrabajador ||
                        MantenerImportesMayorCuantiaCategoriaTrabajador ||
                        ActualizarDatosAntiguedadTrabajador ||
                        ActualizarTrabajadoresBaja;
            }
        }

        /// <summary>
        /// Set to the empresa being processed during a save to show progress; unlike the flags it
        /// notifies on every set, even when the value is unchanged.
        /// </summary>
        private string loadingContentText;
        public string LoadingContentText
        {
            get { return loadingContentText; }
            set
            {
                loadingContentText = value;
                NotifyOfPropertyChange("LoadingContentText");
            }
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Clears the selected categoria first, so one from the previous convenio cannot stay
        /// selected. With no convenio the list becomes empty rather than null; otherwise it holds
        /// that convenio's categorias from CategoriaService. The body has no await, so it runs
        /// synchronously on whichever thread calls it.
        /// </summary>
        public async Task LoadCategorias()
        {
            Categoria = null;

            if (Convenio == null)
            {
                Categorias = new ObservableCollection<CategoriaDto>();
                return;
            }

            Categorias = new ObservableCollection<CategoriaDto>(CategoriaService.GetCategoriasByConvenioId(Convenio.Id));
        }

        /// <summary>
        /// Only a confirmed prompt starts the save, and the work runs on a thread pool task so this
        /// method returns at once; RunClickGuardar shows its own result messages.
        /// </summary>
        public void ClickGuardar()
        {
            if (DisplayMessagesHelper.ShowMessageConfirmation(Labels.RecomendacionBackup))
            {
                Task.Run(() =>
                {
                    RunClickGuardar();
                });
            }
        }

        public void RunClickGuardar()
        {
            // The loading decorator is shown before validation and hidden at the end, whether
            // validation passed, failed, or the loop reported errors.
            IsLoadingDecoratorVisible = true;

            if (Validate())
            {
                // Selected workers are gathered lazily, so the IsSelected filter is evaluated
                // again at each ToList inside the loop; with no worker list an empty sequence is
                // sent.
                IEnumerable<TrabajadorListadoDto> trabajadores = new List<TrabajadorListadoDto>();
                if (Trabajadores != null)
                    trabajadores = Trabajadores.Where(t => t.IsSelected);

                IEnumerable<EmpresaLaboralListadoDto> empresas = Empresas.Where(e => e.IsSelected);

                // Categoria list sent to the service is the selected one alone, every loaded
                // categoria when ActualizarTodasLasCategorias is on, or an empty list when neither
                // applies. For example, with A, B and C loaded and B selected the list is [B];
                // with none selected and the flag on it is [A, B, C].
                List<CategoriaDto> categorias = new List<CategoriaDto>();
                if (Categoria != null && !ActualizarTodasLasCategorias)
                    categorias.Add(Categoria);
                else if (ActualizarTodasLasCategorias)
                    categorias.AddRange(Categorias);

                // Each empresa is updated in its own service call, so one failure does not stop
                // the rest. For three empresas where the second throws, its error is shown, the
                // third is still processed, and the final success message is skipped.
                bool allOk = true;

                foreach (var empresa in empresas)
                {
                    LoadingContentText = empresa.ToString();

                    try
                    {
                        // Every call gets the same categorias and the whole list of selected
                        // workers, but only the current empresa.
                        ConvenioService.ActualizarConvenioYCategorias(Convenio,
                                                                      categorias,
                                                                      new List<EmpresaLaboralListadoDto> { empresa },
                                                                      trabajadores.ToList(),
                                                                      ActualizarDatosGeneralesEmpresa,
                                                                      ActualizarDatosGarantiasITEmpresa,
                                                                      ActualizarDatosPagasExtrasEmpresa,
                                                                      ActualizarDatosConceptosSalarialesEmpresa,
                                                                      ActualizarDatosCategoriaEmpresa,
                                                                      MantenerDatosNoInformadosConvenioEmpresa,
                                                                      MantenerImportesMayorCuantiaCategoriaEmpresa,
                                                                      MantenerDatosJornadaHabitualCategoriaEmpresa,
                                                                      ActualizarDatosPagasExtrasTrabajador,
                                                                      ActualizarDatosConceptosSalarialesTrabajador,
                                                                      ActualizarDatosNoInformadosTrabajador,
                                                                      MantenerDatosNoInformadosCategoriaTrabajador,
                                                                      MantenerImportesMayorCuantiaCategoriaTrabajador,
                                                                      ActualizarTrabajadoresBaja,
                                                                      ActualizarDatosAntiguedadTrabajador,
                                                                      ActualizarDatosJornadaHabitualTrabajador);
                    }
                    catch (Exception ex)
                    {
                        DisplayMessagesHelper.ShowMessageBox(string.Empty, ex.Message, MessageBoxImage.Error);
                        allOk = false;
                    }
                }

                if (allOk)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.AplicarConveniosCategoriasExitoso);
                }
            }

            IsLoadingDecoratorVisible = false;
        }

        /// <summary>
        /// Checks run in this order, and the first failure shows its message and returns false. A
        /// convenio is required, at least one option must be on, and at least one empresa must be
        /// selected. If worker options are on while a worker list exists, at least one worker must
        /// be selected. With a null worker list that last check is skipped.
        /// </summary>
        public override bool Validate()
        {
            if (Convenio == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ConvenioError, MessageBoxImage.Exclamation);
                return false;
            }

            if (!TieneSeleccionadoOpcionesEmpresa && !TieneSeleccionadoOpcionesTrabajador)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.SeleccionarOpcion, MessageBoxImage.Exclamation);
                return false;
            }

            if (Convenio != null)
            {
                if (Empresas == null || (Empresas != null && Empresas.Where(item => item.IsSelected).Count() == 0))
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.SeleccioneEmpresas, MessageBoxImage.Exclamation);
                    return false;
                }
            }

            if (Trabajadores != null)
            {
                if (Trabajadores.Where(item => item.IsSelected).Count() == 0 && TieneSeleccionadoOpcionesTrabajador)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.TrabajadoresError, MessageBoxImage.Exclamation);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Empresas and their centros come from ListadoService for the current convenio, which is
        /// null until the user picks one.
        /// </summary>
        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            return ListadoService.GetEmpresasCentros(Convenio);
        }

        /// <summary>
        /// Rebuilds the worker list for the selected centros under a full-lock loading splash. It
        /// fetches active workers, filtered by categoria when one is chosen, and adds inactive ones
        /// when ActualizarTrabajadoresBaja is on. The bound collection is replaced only if the
        /// result differs from the current one.
        /// </summary>
        protected override void UpdateTrabajadores()
        {
            RunWithLoading(() =>
            {
                // With no empresas loaded nothing is rebuilt, and the current worker list is left
                // as it is.
                if (Empresas != null && Empresas.Count > 0)
                {
                    if (Trabajadores == null)
                        Trabajadores = new ObservableCollection<TrabajadorListadoDto>();

                    // t starts as a copy of the current workers and is emptied at once, so it
                    // collects the new list while Trabajadores still holds the old one for the Id
                    // and IsBaja checks further down.
                    var t = new ObservableCollection<TrabajadorListadoDto>(Trabajadores);
                    t?.Clear();
                    
                    // Centros selected in any empresa, flattened across all empresas; the worker
                    // fetches below cover these centros only.
                    var c = Empresas
                                .SelectMany(x => x.Centros)
                                .Where(y => y.IsSelected)?.ToList();

                    IList<TrabajadorListadoDto> temporal = null;
                    // With a categoria chosen, a worker is kept only when both code and year
                    // match; for code 5 and Anyo 7, a worker with 5 and 7 stays and one with 5 and
                    // 8 is dropped.
                    if (Categoria != null)
                        temporal = ListadoService.GetTrabajadores(c, PeriodoInicial, Convenio)
                                    .Where(f => f.CodigoCategoria == CodigoCategoria && f.AnyoCategoria == AnyoCategoria).ToList();
                    else
                        temporal = ListadoService.GetTrabajadores(c, PeriodoInicial, Convenio).ToList();

                    // The filtered list is created from the fetched workers when it does not exist
                    // yet.
                    if (TrabajadoresFiltrados == null)
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListadoDto>(temporal);
                    else if(temporal != null && temporal.Count > 0)
                        TrabajadoresFiltrados.ToList().AddRange(temporal);

                    if (TrabajadoresFiltrados == null && Trabajadores != null)
                        TrabajadoresFiltrados = new ObservableCollection<TrabajadorListadoDto>(Trabajadores.ToList());

                    // Active workers go into the new list first, in the order the service returned
                    // them.
                    foreach (var item in temporal)
                    {
                        t.Add(item);
                    }

                    if (ActualizarTrabajadoresBaja)
                    {
                        // Inactive workers use the same categoria rule, written inline so that a
                        // null Categoria lets every one through.
                        IEnumerable<TrabajadorListadoDto> tempTrabajadoresBaja = ListadoService.GetTrabajadoresNoActivos(c, PeriodoInicial, Convenio)
                                .Where(l => Categoria == null || (l.CodigoCategoria == CodigoCategoria && l.AnyoCategoria == AnyoCategoria)).ToList();

                        foreach (var item in tempTrabajadoresBaja)
                        {
                            // An inactive worker is added only if no worker with the same Id was
                            // in the previous list, and it is preselected so it takes part in the
                            // save by default.
                            if (Trabajadores.FirstOrDefault(x => x.Id == item.Id) == null)
                            {
                                item.IsSelected = true;
                                t?.Add(item);
                            }
                        }
                    }
                    else if (Trabajadores != null)
                    {
                        // With inactive workers turned off, entries of the previous list marked
                        // IsBaja are removed from the new one; Remove does nothing for an item
                        // that t does not hold.
                        foreach (var item in Trabajadores)
                        {
                            if (item.IsBaja)
                                t.Remove(item);
                        }
                    }

                    // The bound collection is replaced only when the list of workers has
                    // changed.
                    if (t.Count != Trabajadores.Count || !t.SequenceEqual(Trabajadores))
                        Trabajadores = new ObservableCollection<TrabajadorListadoDto>(t);
                }

                // Ensures TrabajadoresFiltrados exists whenever a worker list does, even when
                // there were no empresas to rebuild from.
                if (TrabajadoresFiltrados == null && Trabajadores != null)
                    TrabajadoresFiltrados = new ObservableCollection<TrabajadorListadoDto>(Trabajadores.ToList());
            }, SplashScreenLock.Full);
        }

        /// <summary>
        /// Reacts to one centro object by loading or dropping that centro's workers directly in
        /// Trabajadores, instead of rebuilding the whole list. The loading branch runs only while
        /// BlockCentrosSelectAll is true; ListenerEmpresa lowers that flag while it selects centros
        /// itself.
        /// </summary>
        protected override void ListenerCentro(object obj)
        {
            if (BlockCentrosSelectAll)
            {
                if (obj is CentroListadoDto centro)
                {
                    // Selecting a centro appends its active workers to both TrabajadoresFiltrados
                    // and Trabajadores, filtered by categoria the same way as in
                    // UpdateTrabajadores.
                    if (centro.IsSelected)
                    {
                        IList<TrabajadorListadoDto> temporal = null;
                        if (Categoria != null)
                            temporal = ListadoService.GetTrabajadores(centro, PeriodoInicial, Convenio)
                                    .Where(t => t.CodigoCategoria == CodigoCategoria && t.AnyoCategoria == AnyoCategoria).ToList();
                        else
                            temporal = ListadoService.GetTrabajadores(centro, PeriodoInicial, Convenio).ToList();

                        if (TrabajadoresFiltrados == null)
                            TrabajadoresFiltrados = new ObservableCollection<TrabajadorListadoDto>(temporal);
                        else if (temporal != null && temporal.Count > 0)
                            TrabajadoresFiltrados.AddRange(temporal);

                        // The list is created only when there is something to add; with zero
                        // workers and no list, Trabajadores stays null and the loop below has
                        // nothing to do.
                        if (Trabajadores == null && temporal.Count > 0)
                            Trabajadores = new ObservableCollection<TrabajadorListadoDto>();

                        foreach (var item in temporal)
                        {
                            Trabajadores.Add(item);
                        }

                        if (ActualizarTrabajadoresBaja)
                        { 
                            var bajas = ListadoService.GetTrabajadoresNoActivos(centro, PeriodoInicial, Convenio).Where(t => Categoria == null || (t.CodigoCategoria == CodigoCategoria && t.AnyoCategoria == AnyoCategoria)).ToList();
                            if (Trabajadores == null)
                                Trabajadores = new ObservableCollection<TrabajadorListadoDto>();

                            foreach (var item in bajas)
                            { 
                                // Inactive workers already listed by Id are skipped. New ones are
                                // marked both selected and IsBaja, so a later UpdateTrabajadores
                                // with the option off can find them by that mark and remove them.
                                if(Trabajadores.FirstOrDefault(x => x.Id == item.Id) == null)
                                {
                                    item.IsSelected = true;
                                    item.IsBaja = true;
                                    this.Trabajadores.Add(item);
                                }
                            }
                        }
                    }
                    else if (Trabajadores != null)
                    {
                        // Deselecting removes every worker whose IdCentro matches the centro; the
                        // loop walks a copy because removing from the collection being enumerated
                        // would throw.
                        foreach (var item in new List<TrabajadorListadoDto>(Trabajadores))
                        {
                            if (item.IdCentro == centro.Id)
                                Trabajadores.Remove(item);
                        }
                    }
                }
            }

            // Whichever branch ran, Trabajadores is reassigned to a new collection holding the
            // same items, so the property is set again even when nothing was added or removed.
            if (Trabajadores != null)
            {
                var t = new List<TrabajadorListadoDto>(Trabajadores.ToList());
                this.Trabajadores = new ObservableCollection<TrabajadorListadoDto>(t);
            }
        }

        /// <summary>
        /// Reacts to an empresa being checked or unchecked by passing the state on to its centros.
        /// When BlockEmpresasSelectAll is true, it also merges that empresa's workers into
        /// Trabajadores.
        /// </summary>
        protected override void ListenerEmpresa(object obj)
        {
            if (obj is EmpresaLaboralListadoDto empresa)
            {
                if (empresa.IsSelected)
                {
                    foreach (var item in empresa.Centros)
                    {
                        // The flag is lowered around each centro change, so if ListenerCentro runs
                        // for it, that method skips its per-centro fetch; the empresa-wide fetch
                        // below loads the same workers in one call.
                        BlockCentrosSelectAll = false;
                        item.IsSelected = true;
                        BlockCentrosSelectAll = true;
                    }

                    if (BlockEmpresasSelectAll)
                    {
                        IList<TrabajadorListadoDto> trabajadores = null;
                        if (Categoria != null)
                            trabajadores = ListadoService.GetTrabajadores(empresa.Centros, PeriodoInicial, Convenio)
                                .Where(t => t.CodigoCategoria == CodigoCategoria && t.AnyoCategoria == AnyoCategoria).ToList();
                        else
                            trabajadores = ListadoService.GetTrabajadores(empresa.Centros, PeriodoInicial, Convenio).ToList();

                        if (Trabajadores == null && trabajadores.Count > 0)
                            Trabajadores = new ObservableCollection<TrabajadorListadoDto>();

                        if (trabajadores != null && trabajadores.Count > 0)
                        {
                            foreach (var item in trabajadores)
                            {
                                // A worker already present by Id is removed and the freshly
                                // fetched instance appended, so the list ends with one entry per
                                // Id from this empresa instead of duplicates.
                                if (ContainTrabajador(Trabajadores, item))
                                {
                                    var trabajador = Trabajadores.Where(x => x.Id == item.Id).FirstOrDefault();
                                    Trabajadores.Remove(trabajador);
                                }

                                this.Trabajadores.Add(item);
                            }
                        }
                    }
                }
                else
                {
                    // Unchecking the empresa clears each of its centros without lowering
                    // BlockCentrosSelectAll, so removing their workers is left to the centro
                    // handling.
                    foreach (var item in empresa.Centros)
                    {
                        item.IsSelected = false;
                    }
                }
            }
        }

        #region Infos Labels

        /// <summary>
        /// Fixed at Visible; there is no condition that hides the info buttons.
        /// </summary>
        public Visibility InfoVisibility
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Each Info method here shows one explanatory text from Labels in a message box with an
        /// empty title; the empresa and trabajador salary-concept methods share the same text.
        /// </summary>
        public void ActualizarDatosGarantiasITInfo()
        {
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ActualizarDatosGarantiasIT);
        }

        public void ActualizarDatosConceptosSalarialesInfo()
        {
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ActualizarDatosConceptosSalariales);
        }

        public void ActualizarDatosPagasExtrasEmpresaInfo()
        {
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ActualizarDatosPagasExtras);
        }

        public void ActualizarDatosAntiguedadInfo()
        {
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ActualizarDatosAntiguedad);
        }

        public void ActualizarDatosNumeroMaximoHorasExtrasInfo()
        {
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ActualizarDatosNumeroMaximoHorasExtras);
        }

        public void MantenerDatosNoInformadosConvenioInfo()
        {
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.MantenerDatosNoInformadosConvenio);
        }

        public void ActualizarDatosPagasExtrasTrabajadorInfo()
        {
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.CopiaClaveCalculoEImporteFijoVacaciones);
        }

        public void MantenerDatosTrabajadorNoInformadosCategoriaInfo()
        {
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.NoBorranLineasPagasExtras);
        }

        public void ActualizarDatosNoInformadosTrabajadorInfo()
        {
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ActualizaLineasPagasExtras);
        }

        public void ActualizarDatosConceptosSalarialesTrabajadorInfo()
        {
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ActualizarDatosConceptosSalariales);
        }

        public void MantenerImportesMayorCuantiaCategoriaInfo()
        {
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.MantenerImportesMayorCuantiaCategoria);
        }

        public void ActualizarTrabajadoresBajaInfo()
        {
            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ActualizarTrabajadoresBaja);
        }

        #endregion
        #endregion
    }
}
