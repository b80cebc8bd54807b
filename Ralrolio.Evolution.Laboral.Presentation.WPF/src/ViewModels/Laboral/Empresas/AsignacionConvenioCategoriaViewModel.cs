/*
 * Drives an assignment screen with a cascade of selections. The user picks an Empresa, then a
 * Centro, then a convenio and optionally one category, marks workers, and Save sends them to
 * ConvenioService. Setting EmpresaSelected picks a default Centro. That reloads the convenios and
 * the worker list behind a full-lock loading splash. Choosing a convenio writes it onto every
 * loaded TrabajadorListDto and proposes a category for each worker. The Trabajadores collection is
 * the shared state. Its items' ConvenioAAsignar, CategoriaAAsignar and IsSelected are changed by
 * several setters and methods, so the order of calls inside each setter matters.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores;
using Ralrolio.Evolution.Presentation.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Caliburn.Micro;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Ralrolio.Evolution.Laboral.Application.Exceptions;
using Ralrolio.Evolution.Application.Services.Interfaces;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    [AccessPermissionRestriction("AccesoAsignacionConvenio")]
    public class AsignacionConvenioCategoriaViewModel : DXDockingScreen, IAsignacionConvenioCategoriaViewModel
    {
        #region Propiedades
        private string labelSeleccioneTrabajadores;
        private ObservableCollection<EmpresaLaboralListDto> empresas;
        private ObservableCollection<CentroListDto> centros;
        private ObservableCollection<ConvenioEmpresaDto> convenios;
        private ObservableCollection<CategoriaDto> categorias;

        /// <summary>
        /// Holds every worker currently loaded for the selected Empresa and Centro; setters and
        /// helpers write convenio and category proposals straight into these items.
        /// </summary>
        private ObservableCollection<TrabajadorListDto> trabajadores;
        /// <summary>
        /// Subset visible through the grid's filter, fed by the two grid event handlers; while it
        /// is null, select-all affects every loaded worker.
        /// </summary>
        private ObservableCollection<TrabajadorListDto> trabajadoresFiltrados;

        private EmpresaLaboralListDto empresaSelected;
        private CentroListDto centroSelected;
        private ConvenioEmpresaDto convenioAAsignarSelected;
        private CategoriaDto selectedCategoriaAAsignar;
        private TrabajadorListDto trabajadorSelected;
        private bool mostrarTrabajadoresBaja;
        private bool gridViewTrabajadoresSelectAll;
        private bool duplicarFicha;
        /// <summary>
        /// Protected backing field of the virtual FechaAltaNuevaFicha property; DuplicarFicha
        /// clears it when switched off.
        /// </summary>
        protected DateTime? fechaAltaNuevaFicha;
        private bool mantenerImportesMayorCuantia;
        private bool actualizarDatosNoInformadosTrabajador;
        private bool mantenerDatosTrabajadoresNoInformadosCategoria;

        private ICommand saveCommand;

        /// <summary>
        /// Collects the services and then loads the initial state; the eventAggregator and
        /// layoutService arguments are not stored.
        /// </summary>
        public AsignacionConvenioCategoriaViewModel(IEmpresaLaboralService empresaLaboralService,
            ITrabajadorService trabajadorService,
            IEventAggregator eventAggregator,
            ILayoutService layoutService,
            IConvenioService convenioService,
            ICategoriaService categoriaService,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider)
        {
            this.EmpresaLaboralService = empresaLaboralService;
            this.TrabajadorService = trabajadorService;
            this.ConvenioService = convenioService;
            this.CategoriaService = categoriaService;
            this.RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;

            // Must run after the service properties are assigned, because Initialize calls
            // EmpresaLaboralService and starts the selection cascade that uses the other services.
            this.Initialize();
        }

        #endregion

        #region Servicios
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }
        private ITrabajadorService TrabajadorService { get; set; }
        private IConvenioService ConvenioService { get; set; }
        private ICategoriaService CategoriaService { get; set; }
        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }
        #endregion

        /// <summary>
        /// Text such as "… (3/10)" built by ActualizarEtiquetas; the setter notifies on every
        /// assignment, even an unchanged one.
        /// </summary>
        public string LabelSeleccioneTrabajadores
        {
            get { return labelSeleccioneTrabajadores; }
            set
            {
                labelSeleccioneTrabajadores = value;
                this.NotifyOfPropertyChange(() => LabelSeleccioneTrabajadores);
            }
        }
        /// <summary>
        /// Like the other collection properties, this compares by reference, so assigning any new
        /// collection instance always raises a change notification.
        /// </summary>
        public ObservableCollection<EmpresaLaboralListDto> Empresas
        {
            get { return empresas; }
            set
            {
                if (empresas != value)
                {
                    empresas = value;
                    this.NotifyOfPropertyChange(() => Empresas);
                }
            }
        }
        public ObservableCollection<CentroListDto> Centros
        {
            get { return centros; }
            set
            {
                if (centros != value)
                {
                    centros = value;
                    this.NotifyOfPropertyChange(() => Centros);
                }
            }
        }
        public ObservableCollection<ConvenioEmpresaDto> Convenios
        {
            get { return convenios; }
            set
            {
                if (value != convenios)
                {
                    convenios = value;
                    this.NotifyOfPropertyChange(() => Convenios);
                }
            }
        }
        public ObservableCollection<CategoriaDto> Categorias
        {
            get { return categorias; }
            set
            {
                if (value != categorias)
                {
                    categorias = value;
                    this.NotifyOfPropertyChange(() => Categorias);
                }
            }
        }
        /// <summary>
        /// Has no backing field: every read builds a fresh collection from the selected convenio's
        /// Categorias, or an empty one when no convenio is selected. The convenio setter raises its
        /// change notification by hand.
        /// </summary>
        public ObservableCollection<CategoriaDto> CategoriasConvenio
        {
            get
            {
                if (this.ConvenioAAsignarSelected == null)
                {
                    return new ObservableCollection<CategoriaDto>();
                }

                return new ObservableCollection<CategoriaDto>(this.ConvenioAAsignarSelected.Categorias);
            }
        }
        public ObservableCollection<TrabajadorListDto> Trabajadores
        {
            get
            {
                return trabajadores;
            }
            set
            {
                if (trabajadores != value)
                {
                    trabajadores = value;
                    this.NotifyOfPropertyChange(() => Trabajadores);

                }
            }
        }

        public ObservableCollection<TrabajadorListDto> TrabajadoresFiltrados
        {
            get
            {
                return trabajadoresFiltrados;
            }
            set
            {
                if (trabajadoresFiltrados != value)
                {
                    trabajadoresFiltrados = value;
                    this.NotifyOfPropertyChange(() => TrabajadoresFiltrados);
                }
            }
        }
        /// <summary>
        /// Reloads Centros before notifying, so by the time bindings see the new Empresa, the
        /// Centro, convenios and workers have already cascaded.
        /// </summary>
        public EmpresaLaboralListDto EmpresaSelected
        {
            get
            {
                return empresaSelected;
            }
            set
            {
                if (value != empresaSelected)
                {
                    empresaSelected = value;
                    this.UpdateCentrosConvenios();
                    this.NotifyOfPropertyChange(() => EmpresaSelected);
                }
            }
        }
        /// <summary>
        /// UpdateConvenios runs first and resets the convenio to null. LoadTrabajadores then stamps
        /// that null convenio onto the freshly loaded workers, so no worker keeps a convenio from
        /// the previous Centro.
        /// </summary>
        public CentroListDto CentroSelected
        {
            get { return centroSelected; }
            set
            {
                if (value != centroSelected)
                {
                    centroSelected = value;
                    this.RunWithLoading(() =>
                    {
                        this.UpdateConvenios();
                        this.LoadTrabajadores();

                    }, DevExpress.Xpf.Core.SplashScreenLock.Full);

                    this.NotifyOfPropertyChange(() => CentroSelected);
                }
            }
        }
        /// <summary>
        /// Order matters here. Clearing SelectedCategoriaAAsignar first wipes any common category
        /// from the workers. The convenio is then pushed onto them. AsignarCategorias runs last so
        /// its per-worker proposals are not overwritten by that reset.
        /// </summary>
        public ConvenioEmpresaDto ConvenioAAsignarSelected
        {
            get { return convenioAAsignarSelected; }
            set
            {
                if (value != convenioAAsignarSelected)
                {
                    convenioAAsignarSelected = value;
                    this.SelectedCategoriaAAsignar = null;
                    this.ActualizarConvenio();
                    this.NotifyOfPropertyChange(() => ConvenioAAsignarSelected);
                    this.NotifyOfPropertyChange(() => CategoriasConvenio);
                    this.AsignarCategorias();
                }
            }
        }
        /// <summary>
        /// Proposes a category for each worker from the selected convenio, based on the worker's
        /// current category. When there is no convenio or it has no categories, every worker's
        /// proposal is cleared instead.
        /// </summary>
        private void AsignarCategorias()
        {
            if (this.Trabajadores != null && this.Trabajadores.Count > 0
                && ConvenioAAsignarSelected != null && ConvenioAAsignarSelected.Categorias != null && ConvenioAAsignarSelected.Categorias.Count > 0)
            {
                foreach (var trabajador in this.Trabajadores)
                {
                    trabajador.CategoriaAAsignar = this.BuscarSiguienteCategoriaFactible(trabajador.CategoriaTrabajadorList, ConvenioAAsignarSelected.Categorias);
                }
            }
            else if (this.Trabajadores != null && this.Trabajadores.Count > 0)
            {
                foreach (var trabajador in this.Trabajadores)
                {
                    trabajador.CategoriaAAsignar = null;
                }
            }
        }
        /// <summary>
        /// Candidates share the worker category's Codigo, have a different Id and a later FechaFin,
        /// sorted by FechaFin ascending. Example: the current category ends in year N and the
        /// convenio has same-code categories ending in N+1 and N+2. The N+1 one is returned, unless
        /// DuplicarFicha is on and FechaAltaNuevaFicha falls in the year matching the N+2
        /// category's Anyo, in which case that one wins.
        /// </summary>
        private CategoriaDto BuscarSiguienteCategoriaFactible(CategoriaListDto categoriaDto, IList<CategoriaDto> categorias)
        {
            // A worker without a current category gets no proposal.
            if (categoriaDto == null)
            {
                return null;
            }

            var categoriasFiltradas = categorias.Where(x => x.Codigo == categoriaDto.Codigo && x.Id != categoriaDto.Id && x.FechaFin > categoriaDto.FechaFin).OrderBy(x => x.FechaFin).ToList();

            // ToList never yields null, so in practice this only catches the case where no later
            // category with the same code exists.
            if (categoriasFiltradas == null || categoriasFiltradas.Count == 0)
            {
                return null;
            }

            if (categoriasFiltradas.Count == 1)
            {
                return categoriasFiltradas.First();
            }

            // The year preference applies only when a new record is being duplicated with a start
            // date. If no candidate's Anyo matches that year, the earliest-ending candidate is
            // kept.
            if (DuplicarFicha)
            {
                if (FechaAltaNuevaFicha.HasValue && categoriasFiltradas.Any(x => x.Anyo == FechaAltaNuevaFicha.Value.Year))
                {
                    categoriasFiltradas = categoriasFiltradas.Where(x => x.Anyo == FechaAltaNuevaFicha.Value.Year).OrderBy(x => x.FechaFin).ToList();
                }
            }

            return categoriasFiltradas.FirstOrDefault();
        }

        /// <summary>
        /// Writes the current convenio, possibly null, onto every loaded worker, whether or not it
        /// is selected.
        /// </summary>
        private void ActualizarConvenio()
        {
            if (this.Trabajadores != null && this.Trabajadores.Count > 0)
            {
                foreach (var trabajador in this.Trabajadores)
                {
                     trabajador.ConvenioAAsignar = this.ConvenioAAsignarSelected;
                }
            }
        }

        /// <summary>
        /// A common category overrides all per-worker proposals for every loaded worker. Setting
        /// null clears them all, which the convenio setter relies on before recomputing proposals.
        /// </summary>
        public CategoriaDto SelectedCategoriaAAsignar
        {
            get
            {
                return this.selectedCategoriaAAsignar;
            }

            set
            {
                if (value != selectedCategoriaAAsignar)
                {
                    selectedCategoriaAAsignar = value;
                    this.NotifyOfPropertyChange(() => SelectedCategoriaAAsignar);
                    this.AsignarCategoria();
                }
            }
        }

        /// <summary>
        /// Changing the highlighted worker reloads Categorias from that worker's own
        /// ConvenioAAsignar.
        /// </summary>
        public TrabajadorListDto TrabajadorSelected
        {
            get { return trabajadorSelected; }
            set
            {
                if (value != trabajadorSelected)
                {
                    trabajadorSelected = value;
                    this.NotifyOfPropertyChange(() => TrabajadorSelected);
                    this.LoadCategorias();
                }
            }
        }

        /// <summary>
        /// Turning this on reloads from the service, because workers with a FechaBaja were dropped
        /// from the in-memory list. Turning it off filters the current list in memory, with no
        /// service call, so the kept items retain their assigned convenio and category.
        /// </summary>
        public bool MostrarTrabajadoresBaja
        {
            get
            {
                return this.mostrarTrabajadoresBaja;
            }
            set
            {
                if (value != this.mostrarTrabajadoresBaja)
                {
                    this.mostrarTrabajadoresBaja = value;
                    this.NotifyOfPropertyChange(() => MostrarTrabajadoresBaja);
                    if (MostrarTrabajadoresBaja)
                    {
                        this.RunWithLoading(() =>
                        {
                            this.LoadTrabajadores();

                        }, DevExpress.Xpf.Core.SplashScreenLock.Full);
                    }
                    else
                    {
                        // Keeps a worker if ActivoEnDichoPeriodo(null, null) holds or if it has no
                        // FechaBaja, the same filter LoadTrabajadores applies.
                        Trabajadores = new ObservableCollection<TrabajadorListDto>(this.Trabajadores.Where(x => x.ActivoEnDichoPeriodo(null, null) || !x.FechaBaja.HasValue).ToList());
                    }
                }

            }
        }

        /// <summary>
        /// Has no equality check, so assigning the same value again still reapplies the selection
        /// to the workers.
        /// </summary>
        public bool GridViewTrabajadoresSelectAll
        {
            get
            {
                return gridViewTrabajadoresSelectAll;
            }
            set
            {
                gridViewTrabajadoresSelectAll = value;
                this.NotifyOfPropertyChange(() => GridViewTrabajadoresSelectAll);

                if (this.Trabajadores != null)
                {
                    SetIsSelectedByFilterTrabajadores(this.Trabajadores, TrabajadoresFiltrados, value);
                }
            }
        }
        /// <summary>
        /// Sets IsSelected only on items of lista that also appear in listaFiltrada, matched with
        /// ==. Items hidden by the grid filter keep their state. Each item scans the filtered list,
        /// so the cost is proportional to the size of the full list times the size of the filtered
        /// one.
        /// </summary>
        public virtual void SetIsSelectedByFilterTrabajadores<TListDto>(ObservableCollection<TListDto> lista,
            ObservableCollection<TListDto> listaFiltrada, bool value) where TListDto : TrabajadorListDto
        {
            foreach (var obj in lista)
            {
                if (listaFiltrada == null || listaFiltrada.Any(x => x == obj))
                {
                    obj.IsSelected = value;
                }
            }
        }
        /// <summary>
        /// Switching this off also clears FechaAltaNuevaFicha, so neither Save's date check nor the
        /// year preference in BuscarSiguienteCategoriaFactible sees a stale date. Proposals are not
        /// recomputed here; they change the next time the convenio changes.
        /// </summary>
        public bool DuplicarFicha
        {
            get
            {
                return duplicarFicha;
            }
            set
            {
                if (value != duplicarFicha)
                {
                    duplicarFicha = value;
                    if (!value)
                    {
                        FechaAltaNuevaFicha = null;
                    }
                    NotifyOfPropertyChange(() => DuplicarFicha);
                }
            }
        }
        public virtual DateTime? FechaAltaNuevaFicha
        {
            get
            {
                return fechaAltaNuevaFicha;
            }
            set
            {
                if (fechaAltaNuevaFicha != value)
                {
                    fechaAltaNuevaFicha = value;
                    NotifyOfPropertyChange(() => FechaAltaNuevaFicha);
                }
            }
        }
        /// <summary>
        /// Passed unchanged to the service on Save.
        /// </summary>
        public bool MantenerImportesMayorCuantia
        {
            get
            {
                return this.mantenerImportesMayorCuantia;
            }
            set
            {
                if (value != this.mantenerImportesMayorCuantia)
                {
                    this.mantenerImportesMayorCuantia = value;
                    this.NotifyOfPropertyChange(() => MantenerImportesMayorCuantia);
                }
            }
        }
        /// <summary>
        /// Passed unchanged to the service on Save.
        /// </summary>
        public bool ActualizarDatosNoInformadosTrabajador
        {
            get
            {
                return actualizarDatosNoInformadosTrabajador;
            }
            set
            {
                if (value != actualizarDatosNoInformadosTrabajador)
                {
                    this.actualizarDatosNoInformadosTrabajador = value;
                    this.NotifyOfPropertyChange(() => ActualizarDatosNoInformadosTrabajador);
                }
            }
        }

        /// <summary>
        /// Passed unchanged to the service on Save.
        /// </summary>
        public bool MantenerDatosTrabajadoresNoInformadosCategoria
        {
            get
            {
                return mantenerDatosTrabajadoresNoInformadosCategoria;
            }
            set
            {
                if (value != mantenerDatosTrabajadoresNoInformadosCategoria)
                {
                    this.mantenerDatosTrabajadoresNoInformadosCategoria = value;
                    this.NotifyOfPropertyChange(() => MantenerDatosTrabajadoresNoInformadosCategoria);
                }
            }
        }

        #region Metodos
        /// <summary>
        /// Lists only Empresas with IsMainCentro set. The default is the one whose EmpresaId equals
        /// the current user's selected Empresa Id. If none matches, EmpresaSelected stays null and
        /// nothing else loads.
        /// </summary>
        private void Initialize()
        {
            this.Empresas = new ObservableCollection<EmpresaLaboralListDto>(EmpresaLaboralService.GetAll().Where(x => x.IsMainCentro));
            this.Centros = new ObservableCollection<CentroListDto>();
            this.Convenios = new ObservableCollection<ConvenioEmpresaDto>();
            this.Categorias = new ObservableCollection<CategoriaDto>();

            // Created before EmpresaSelected is set, because LoadTrabajadores iterates
            // Trabajadores even when the service returns null and the previous list is kept.
            this.Trabajadores = new ObservableCollection<TrabajadorListDto>();

            int idEmpresa = RalrolioUserProvider.GetCurrentUser().SelectedEmpresa.Id;

            // Assigning here triggers the whole cascade: Centros, the default Centro, convenios
            // and workers.
            this.EmpresaSelected = this.Empresas.Where(x => x.EmpresaId == idEmpresa).FirstOrDefault();
        }
        /// <summary>
        /// Does nothing when EmpresaSelected is null, so the previous Centros stay listed.
        /// </summary>
        private void UpdateCentrosConvenios()
        {
            if (EmpresaSelected != null)
            {
                Centros = new ObservableCollection<CentroListDto>(EmpresaLaboralService.GetCentros(EmpresaSelected.Id));

                if (Centros != null && Centros.Count > 0)
                {
                    // Prefers the Centro whose Codigo is "0" and falls back to the one with the
                    // lowest Id. Setting CentroSelected reloads convenios and workers.
                    CentroSelected = Centros.Where(x => x.Codigo == "0").FirstOrDefault();

                    if (CentroSelected == null)
                    {
                        CentroSelected = Centros.OrderBy(x => x.Id).FirstOrDefault();
                    }
                }
                else
                {
                    CentroSelected = null;
                }

                // Clears the convenio even when the CentroSelected setter did not fire because the
                // chosen value compared equal to the current one.
                ConvenioAAsignarSelected = null;
            }
        }

        /// <summary>
        /// Used after a Centro change, where any previous convenio selection is discarded.
        /// </summary>
        private void UpdateConvenios()
        {
            if (CentroSelected != null)
            {
                Convenios = new ObservableCollection<ConvenioEmpresaDto>(ConvenioService.GetConveniosByCentroId(CentroSelected.Id));
                ConvenioAAsignarSelected = null;
            }
            else
            {
                Convenios = new ObservableCollection<ConvenioEmpresaDto>();
                ConvenioAAsignarSelected = null;
            }
        }
        /// <summary>
        /// Unlike UpdateConvenios, this keeps the current selection across a reload. It reselects
        /// the reloaded convenio with the same Id, which fires the setter again: proposals are
        /// recomputed and the common category is reset. If the convenio no longer exists, the
        /// selection becomes null.
        /// </summary>
        public void ActualizarConvenios()
        {
            if (CentroSelected != null)
            {
                Convenios = new ObservableCollection<ConvenioEmpresaDto>(ConvenioService.GetConveniosByCentroId(CentroSelected.Id));

                if (ConvenioAAsignarSelected != null)
                {
                    ConvenioAAsignarSelected = this.Convenios.Where(x => x.Id == ConvenioAAsignarSelected.Id).FirstOrDefault();
                }
            }
            else
            {
                Convenios = new ObservableCollection<ConvenioEmpresaDto>();
                ConvenioAAsignarSelected = null;
            }
        }
        /// <summary>
        /// Needs both an Empresa and a Centro; otherwise the list is emptied.
        /// </summary>
        private void LoadTrabajadores()
        {
            if (EmpresaSelected != null && CentroSelected != null)
            {
                IList<TrabajadorListDto> trabajadores = TrabajadorService.GetTrabajadoresAsignacionConveniosCategoria(EmpresaSelected.Id, CentroSelected.Id);
                // Workers with a FechaBaja are hidden unless MostrarTrabajadoresBaja is on. When
                // the service returns null, the previous list is kept.
                if (!MostrarTrabajadoresBaja && trabajadores != null && trabajadores.Count > 0)
                {
                    Trabajadores = new ObservableCollection<TrabajadorListDto>(trabajadores.Where(x => x.ActivoEnDichoPeriodo(null, null) || !x.FechaBaja.HasValue).ToList());
                }
                else if (trabajadores != null)
                {
                    Trabajadores = new ObservableCollection<TrabajadorListDto>(trabajadores);
                }

                // Reloaded items get the current convenio, but per-worker proposals from
                // AsignarCategorias are not recomputed here.
                foreach (var trabajador in this.Trabajadores)
                {
                    trabajador.ConvenioAAsignar = this.ConvenioAAsignarSelected;
                }
            }
            else
            {
                Trabajadores = new ObservableCollection<TrabajadorListDto>();
            }

            // Only a common category is reapplied after a reload.
            if (SelectedCategoriaAAsignar != null)
            {
                this.AsignarCategoria();
            }
        }

        /// <summary>
        /// An empty collection is used when no worker is highlighted or the worker has no convenio,
        /// so bindings never see null.
        /// </summary>
        private void LoadCategorias()
        {
            if (TrabajadorSelected != null && TrabajadorSelected.ConvenioAAsignar != null)
            {
                this.Categorias = new ObservableCollection<CategoriaDto>(TrabajadorSelected.ConvenioAAsignar.Categorias);
            }
            else
            {
                this.Categorias = new ObservableCollection<CategoriaDto>();
            }
        }

        /// <summary>
        /// With 10 loaded workers of which 3 are selected, the label becomes the translated text
        /// followed by " (3/10)". A null list counts as 0/0.
        /// </summary>
        public void ActualizarEtiquetas()
        {
            int count = this.Trabajadores == null ? 0 : this.Trabajadores.Count();
            int countSelecteds = this.Trabajadores == null ? 0 : this.Trabajadores.Where(t => t.IsSelected).Count();

            this.LabelSeleccioneTrabajadores = ResourceProviderFactory.TranslateLabel("SeleccioneTrabajadores") + " (" + countSelecteds + "/" + count + ")";
        }
        /// <summary>
        /// Casts the event source to GridControl, so it must be wired to a DevExpress grid. The
        /// filtered items then limit what select-all touches.
        /// </summary>
        public void ListFilterChangedTrabajadores(RoutedEventArgs e)
        {
            this.TrabajadoresFiltrados = GetItemsFiltered<TrabajadorListDto>((GridControl)e.Source);
        }
        /// <summary>
        /// Rebuilds the filtered set when the grid receives a new items source, such as after
        /// Trabajadores is replaced.
        /// </summary>
        public void ListItemsSourceChangedTrabajadores(ItemsSourceChangedEventArgs e)
        {
            this.TrabajadoresFiltrados = GetItemsFiltered<TrabajadorListDto>((GridControl)e.Source);
        }
        /// <summary>
        /// Applies the common category to every loaded worker, not only the selected ones; Save
        /// then sends only the selected workers.
        /// </summary>
        public void AsignarCategoria()
        {
            if (this.Trabajadores != null && this.Trabajadores.Count > 0)
            {
                foreach (var trabajador in this.Trabajadores)
                {
                    trabajador.CategoriaAAsignar = this.SelectedCategoriaAAsignar;
                }
            }
        }
        #endregion
        #region Metodos Operaciones
        #region Guardar

        /// <summary>
        /// Checks run in order, and the first failure shows its message and stops before the
        /// confirmation prompt: a duplicate record without a start date, no selected worker, then
        /// no convenio. A category is optional.
        /// </summary>
        public override bool Save()
        {
            if (DuplicarFicha && !FechaAltaNuevaFicha.HasValue)
            {
                DisplayMessagesHelper.ShowMessageBox(
                    "", ResourceProviderFactory.TranslateLabel("MessageValidationAsignacionConvenios"));
                return true;
            }
            if (this.Trabajadores == null || Trabajadores.Where(x => x.IsSelected).Count() == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(
                    "", ResourceProviderFactory.TranslateLabel("TrabajadoresError"));
                return true;
            }

            if (this.ConvenioAAsignarSelected == null)
            {
                DisplayMessagesHelper.ShowMessageBox(
                    "", ResourceProviderFactory.TranslateLabel("DebeSeleccionarConvenio"));
                return true;

            }

            // The service is called only if the user accepts the backup recommendation; declining
            // leaves everything unchanged.
            if (DisplayMessagesHelper.ShowMessageConfirmation(Labels.RecomendacionBackup))
            {
                ResultadoCalculoDto resultado = null;

                // Runs behind the loading splash and passes only the selected workers, together
                // with the common category, which may be null, and the three option flags.
                resultado = this.RunWithLoading(() => ConvenioService.AsignacionConvenioYCategorias(EmpresaSelected, CentroSelected, ConvenioAAsignarSelected, SelectedCategoriaAAsignar, DuplicarFicha, FechaAltaNuevaFicha,
                                                                          Trabajadores.Where(x => x.IsSelected).ToList(),
                                                                          MantenerImportesMayorCuantia,
                                                                          MantenerDatosTrabajadoresNoInformadosCategoria,
                                                                          ActualizarDatosNoInformadosTrabajador));

                // If the worker edit screen is open on one of the processed workers, that worker
                // is refetched so the screen does not show data from before the assignment.
                var screen = Conductor.GetScreenByKey("EditTrabajadorViewModel");
                if (screen != null && screen is EditTrabajadorViewModel && ((EditTrabajadorViewModel)screen).SelectedItem != null)
                {
                    // This check has to run before LoadTrabajadores replaces the list, because it
                    // relies on the current IsSelected flags.
                    if (this.Trabajadores.Where(x => x.IsSelected).Any(x => x.Id == ((EditTrabajadorViewModel)screen).SelectedItem.Id))
                    {
                        ((EditTrabajadorViewModel)screen).SelectedItem = TrabajadorService.GetById(((EditTrabajadorViewModel)screen).SelectedItem.Id);
                    }
                }

                // Reloads the workers so the grid reflects the assignment that was just stored.
                this.LoadTrabajadores();

                // A null result or one with no lines means success. Otherwise the lines are shown
                // in a modal dialog, opened through the UI dispatcher.
                if (resultado == null || resultado.Lineas.Count == 0)
                {
                    DisplayMessagesHelper.ShowMessageBox("", ResourceProviderFactory.TranslateLabel("ProcesoRealizadoConExito"));
                }
                else
                {
                    ResultadoCalculoViewModel listDialog = new ResultadoCalculoViewModel(resultado);
                    var wm = ContainerBootstrapper.Resolve<Caliburn.Micro.IWindowManager>();
                    System.Windows.Application.Current.Dispatcher.Invoke(() => wm.ShowDialog(listDialog, null, null));
                }
            }

            return true;
        }

        /// <summary>
        /// Created lazily once and reused. It runs Save and ignores its return value.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new RelayCommand(_ => this.Save());
                }
                return saveCommand;
            }
        }
        #endregion

        #endregion
    }
}
