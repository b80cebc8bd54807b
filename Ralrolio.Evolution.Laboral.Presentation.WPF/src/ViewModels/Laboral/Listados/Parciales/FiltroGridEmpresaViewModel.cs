/*
 * Backs a filter screen that lists companies with their centres for a chosen period and keeps
 * their tick boxes in step. The base constructor stores the services and calls Initialize, which
 * sets the start period and calls LoadEmpresas. LoadEmpresas asks ObtenerEmpresas for the data,
 * filters and marks it, wires IsSelected listeners on every company and centre, and publishes the
 * new collection before calling OnEmpresasLoaded. Changing either period calls OnPeriodoChanged,
 * and toggling VisualizarEmpresasConFechaDeBaja reloads the grid, so subclasses react through the
 * empty virtual hooks rather than by overriding setters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales
{
    /// <summary>
    /// A listing or process screen over a grid of the labour companies (with their centres) and
    /// a period. The constructor runs Initialize: the current month and the companies; a screen
    /// that needs its own fields first overrides Initialize empty and calls base.Initialize from
    /// InitializeChild.
    /// </summary>
    public abstract class FiltroGridEmpresaViewModel : ToolbarEmptyViewModel
    {
        /// <summary>
        /// Setting this field directly, as Initialize does, skips the change notification and
        /// OnPeriodoChanged; only the property setter raises them.
        /// </summary>
        protected DateTime periodoInicial;
        /// <summary>
        /// Null means no end period, and nothing here gives it a default.
        /// </summary>
        protected DateTime? periodoFinal;
        /// <summary>
        /// Read on each LoadEmpresas call, so setting it affects only later loads; while false,
        /// IsAltaAsesorDesk on the loaded companies is left as the service returned it.
        /// </summary>
        protected bool mostrarEmpresasAsesorDesk;
        private ObservableCollection<EmpresaLaboralListadoDto> empresas;
        private bool visualizarEmpresasConFechaDeBaja;
        private bool mostrarCheckEmpresasBaja;
        private string loadingContenido;
        private bool loadingIndicatorVisible;
        private Visibility generalPanelVisibility = Visibility.Visible;

        protected FiltroGridEmpresaViewModel(IListadoService listadoService, IPreferenciaService preferenciaService = null, IAsesorDeskService asesorDeskService = null)
        {
            ListadoService = listadoService;
            PreferenciaService = preferenciaService;
            AsesorDeskService = asesorDeskService;
            BlockEmpresasSelectAll = true;
            // Initialize is virtual and runs before the derived constructor body, so an override
            // still sees the derived fields unassigned.
            Initialize();
        }

        protected IListadoService ListadoService { get; private set; }

        protected IPreferenciaService PreferenciaService { get; private set; }

        protected IAsesorDeskService AsesorDeskService { get; private set; }

        public ObservableCollection<EmpresaLaboralListadoDto> Empresas
        {
            get { return empresas; }
            set
            {
                empresas = value;
                NotifyOfPropertyChange(() => Empresas);
            }
        }

        public virtual DateTime PeriodoInicial
        {
            get { return periodoInicial; }
            set
            {
                periodoInicial = value;
                NotifyOfPropertyChange(() => PeriodoInicial);
                OnPeriodoChanged();
            }
        }

        public virtual DateTime? PeriodoFinal
        {
            get { return periodoFinal; }
            set
            {
                periodoFinal = value;
                NotifyOfPropertyChange(() => PeriodoFinal);
                OnPeriodoChanged();
            }
        }

        /// <summary>
        /// Companies whose labour setup is ended are left out of the grid unless this is set.
        /// </summary>
        public bool VisualizarEmpresasConFechaDeBaja
        {
            get { return visualizarEmpresasConFechaDeBaja; }
            set
            {
                visualizarEmpresasConFechaDeBaja = value;
                NotifyOfPropertyChange(() => VisualizarEmpresasConFechaDeBaja);
                // Every toggle rebuilds the grid from ObtenerEmpresas; for example, turning it off
                // with three companies, one of them ended, leaves two rows.
                LoadEmpresas();
            }
        }

        public bool MostrarCheckEmpresasBaja
        {
            get { return mostrarCheckEmpresasBaja; }
            set
            {
                mostrarCheckEmpresasBaja = value;
                NotifyOfPropertyChange(() => MostrarCheckEmpresasBaja);
            }
        }

        /// <summary>
        /// While false, ticking a company only ticks its centres.
        /// </summary>
        public bool BlockEmpresasSelectAll { get; set; }

        public string LoadingContenido
        {
            get { return loadingContenido; }
            set
            {
                loadingContenido = value;
                NotifyOfPropertyChange(() => LoadingContenido);
            }
        }

        public bool LoadingIndicatorVisible
        {
            get { return loadingIndicatorVisible; }
            set
            {
                loadingIndicatorVisible = value;
                NotifyOfPropertyChange(() => LoadingIndicatorVisible);
            }
        }

        public Visibility GeneralPanelVisibility
        {
            get { return generalPanelVisibility; }
            set
            {
                generalPanelVisibility = value;
                NotifyOfPropertyChange(() => GeneralPanelVisibility);
            }
        }

        /// <summary>
        /// Which companies count as registered in the advisory portal when mostrarEmpresasAsesorDesk
        /// is set: those with an advisory setup.
        /// </summary>
        public virtual Func<EmpresaLaboralListadoDto, bool> PredicateAsesorDesk => x => x.ParametrizacionAsesorDesk != null;

        /// <summary>
        /// The current month and the companies.
        /// </summary>
        protected virtual void Initialize()
        {
            // Assigns the field rather than PeriodoInicial so no hook fires while the object is
            // still being constructed.
            periodoInicial = DateTime.Now.StartOfMonth();
            LoadEmpresas();
        }

        protected virtual void InitializeChild()
        {
        }

        /// <summary>
        /// Reloads the companies; every selection made is lost.
        /// </summary>
        public void LoadEmpresas()
        {
            // A null result from ObtenerEmpresas becomes an empty grid instead of failing below.
            IEnumerable<EmpresaLaboralListadoDto> lista = ObtenerEmpresas() ?? new List<EmpresaLaboralListadoDto>();
            if (!VisualizarEmpresasConFechaDeBaja)
            {
                // Where is lazy: the sequence is walked by the marking loop and again by the
                // collection constructor, both times over the same company objects.
                lista = lista.Where(e => !e.EstaLaEmpresaDeBaja);
            }
            if (mostrarEmpresasAsesorDesk)
            {
                foreach (var empresa in lista)
                {
                    // Writes into the DTO itself, so the mark travels with the object the grid
                    // binds to; override PredicateAsesorDesk to change the rule.
                    empresa.IsAltaAsesorDesk = PredicateAsesorDesk(empresa);
                }
            }
            var nuevas = new ObservableCollection<EmpresaLaboralListadoDto>(lista);
            foreach (var empresa in nuevas)
            {
                // Handlers match on the literal property name, so renaming IsSelected on the DTOs
                // would silently stop the company-to-centre propagation.
                empresa.PropertyChanged += (s, e) => { if (e.PropertyName == "IsSelected") ListenerEmpresa(s); };
                // A company without a centre list gets no centre handlers and is skipped the same
                // way in ListenerEmpresa.
                foreach (var centro in empresa.Centros ?? new ObservableCollection<CentroListadoDto>())
                {
                    centro.PropertyChanged += (s, e) => { if (e.PropertyName == "IsSelected") ListenerCentro(s); };
                }
            }
            // Assigned only after all handlers are attached, so the view never binds to rows whose
            // ticks are not yet wired.
            Empresas = nuevas;
            OnEmpresasLoaded();
        }

        protected virtual IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            // Subclasses override this to narrow or replace the source; LoadEmpresas tolerates a
            // null return.
            return ListadoService.GetEmpresasCentros();
        }

        /// <summary>
        /// A company ticked or unticked: its centres follow.
        /// </summary>
        protected virtual void ListenerEmpresa(object obj)
        {
            var empresa = obj as EmpresaLaboralListadoDto;
            if (empresa == null || empresa.Centros == null) return;
            foreach (var centro in empresa.Centros)
            {
                // When the centre DTO raises its IsSelected change, each assignment here reaches
                // ListenerCentro, so its overrides run once per centre during a company toggle.
                centro.IsSelected = empresa.IsSelected;
            }
        }

        /// <summary>
        /// Empty by default; called for every centre IsSelected change, including those driven by
        /// ListenerEmpresa.
        /// </summary>
        protected virtual void ListenerCentro(object obj)
        {
        }

        /// <summary>
        /// Called after the notification on every PeriodoInicial or PeriodoFinal assignment, even
        /// when the value is unchanged.
        /// </summary>
        protected virtual void OnPeriodoChanged()
        {
        }

        /// <summary>
        /// Runs after Empresas is replaced, also during construction through Initialize.
        /// </summary>
        protected virtual void OnEmpresasLoaded()
        {
        }
    }
}
