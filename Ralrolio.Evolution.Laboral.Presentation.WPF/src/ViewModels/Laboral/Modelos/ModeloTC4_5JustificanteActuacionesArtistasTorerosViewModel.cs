/*
 * Drives the ModeloTC4_5 justificante screen. The user picks a period, a mail send type and the
 * RegimenArtistas and RegimenToreros flags, then ticks companies, their centres and workers.
 * Changing the period reloads companies from ListadoService and rebuilds the worker list from the
 * selected centres for that period. Selection flows downward: the company select-all marks each
 * company, ListenerEmpresa copies a company's flag to its centres, and ListenerCentro adds or
 * drops one centre's workers, while UpdateTrabajadores rebuilds the whole list at once.
 * BlockEmpresasSelectAll is the shared switch that keeps ListenerCentro quiet during a bulk
 * change, and the print and send actions both run Validate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Modelos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Modelos;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Helpers;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Modelos
{
    public partial class ModeloTC4_5JustificanteActuacionesArtistasTorerosViewModel : DXDockingScreen, IModeloTC4_5JustificanteActuacionesArtistasTorerosViewModel 
    {
        #region Private Properties

        private readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();

        //Info filtros
        private DateTime selectedPeriodo;
        private TipoEnvioMailEnum selectedTipoEnvioMail;
        private bool regimenArtistas;
        private bool regimenToreros;

        //Controles globales
        private bool gridViewEmpresasSelectAll;
        private bool gridViewTrabajadoresSelectAll;
        private Visibility generalPanelVisibility = Visibility.Visible;
        private bool loadingIndicatorVisible;

        //Listas
        private ObservableCollection<EmpresaLaboralListadoDto> empresas;
        private ObservableCollection<TrabajadorListadoDto> trabajadores;

        #endregion

        #region Constructor

        /// <summary>
        /// The services must be assigned before Initialize runs, because Initialize loads companies
        /// and workers through ListadoService.
        /// </summary>
        public ModeloTC4_5JustificanteActuacionesArtistasTorerosViewModel(
            IWindowManager windowManager,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
            IListadoService listadoService,
            IModeloService modeloService)
        {
            WindowManager = windowManager;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            ListadoService = listadoService;
            ModeloService = modeloService;

            Initialize();
        }

        #endregion

        #region Propiedades a las que se le aplica DependsOn()

        /// <summary>
        /// These are injected in the constructor and not reassigned in this class; ListadoService
        /// feeds both the company list and the worker list.
        /// </summary>
        private IWindowManager WindowManager { get; set; }
        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }
        private IListadoService ListadoService { get; set; }
        private IModeloService ModeloService { get; set; }

        #endregion

        #region Public Properties

        #region Filtros

        /// <summary>
        /// The setter has no equality check, so every assignment, even of the same date, raises the
        /// change and reloads companies and workers.
        /// </summary>
        public DateTime SelectedPeriodo
        {
            get { return selectedPeriodo; }
            set
            {
                selectedPeriodo = value;
                NotifyOfPropertyChange(() => SelectedPeriodo);
                // LoadEmpresas replaces both collections, so any ticks made on the previous lists
                // are lost.
                LoadEmpresas();
            }
        }

        public TipoEnvioMailEnum SelectedTipoEnvioMail
        {
            get { return selectedTipoEnvioMail; }
            set
            {
                if (value != selectedTipoEnvioMail)
                {
                    selectedTipoEnvioMail = value;
                    NotifyOfPropertyChange(() => SelectedTipoEnvioMail);
                }
            }
        }

        public bool RegimenArtistas
        {
            get { return regimenArtistas; }
            set
            {
                if (value != regimenArtistas)
                {
                    regimenArtistas = value;
                    NotifyOfPropertyChange(() => RegimenArtistas);
                }
            }
        }

        public bool RegimenToreros
        {
            get { return regimenToreros; }
            set
            {
                if (value != regimenToreros)
                {
                    regimenToreros = value;
                    NotifyOfPropertyChange(() => RegimenToreros);
                }
            }
        }

        #endregion

        #region TreeEmpresas

        /// <summary>
        /// Gates ListenerCentro: only while this is true do centre changes add or remove workers
        /// one centre at a time. It starts false and is set to true at the end of the company
        /// select-all setter.
        /// </summary>
        public bool BlockEmpresasSelectAll { get; set; }

        public bool GridViewEmpresasSelectAll
        {
            get { return gridViewEmpresasSelectAll; }
            set
            {
                // This is cleared before the loop so that ListenerCentro ignores any centre
                // changes made while every company is being marked, instead of querying workers
                // centre by centre.
                BlockEmpresasSelectAll = false;
                gridViewEmpresasSelectAll = value;
                NotifyOfPropertyChange(() => GridViewEmpresasSelectAll);
                if (Empresas != null)
                {
                    foreach (var empresa in Empresas)
                    {
                        empresa.IsSelected = gridViewEmpresasSelectAll;
                    }
                }
                BlockEmpresasSelectAll = true;
                // Rebuilds the worker list in one query for whatever centres are selected now,
                // standing in for the per-centre updates that were suppressed.
                UpdateTrabajadores();
            }
        }

        public bool GridViewTrabajadoresSelectAll
        {
            get { return gridViewTrabajadoresSelectAll; }
            set
            {
                gridViewTrabajadoresSelectAll = value;
                NotifyOfPropertyChange(() => GridViewTrabajadoresSelectAll);
                // Only ticks or unticks the workers already listed; the list itself is never
                // reloaded here.
                if (Trabajadores != null)
                {
                    foreach (var trabajadoLaboralListado in Trabajadores)
                    {
                        trabajadoLaboralListado.IsSelected = gridViewTrabajadoresSelectAll;
                    }
                }
            }
        }
        #endregion

        #region Controles globales

        public Visibility GeneralPanelVisibility
        {
            get { return generalPanelVisibility; }
            set
            {
                generalPanelVisibility = value;
                NotifyOfPropertyChange(() => GeneralPanelVisibility);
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

        #endregion

        #region Listas

        public ObservableCollection<EmpresaLaboralListadoDto> Empresas
        {
            get { return empresas; }
            set
            {
                empresas = value;
                NotifyOfPropertyChange(() => Empresas);
            }
        }

        public ObservableCollection<TrabajadorListadoDto> Trabajadores
        {
            get { return trabajadores; }
            set
            {
                trabajadores = value;
                NotifyOfPropertyChange(() => Trabajadores);
            }
        }

        /// <summary>
        /// The helper is called again on every read; nothing is cached in this class.
        /// </summary>
        public Dictionary<TipoEnvioMailEnum, String> TiposEnvioMail
        {
            get { return EnumExtensions.GetTranslatedValues<TipoEnvioMailEnum>(); }
        }

        #endregion

        #endregion

        #region Public Actions

        /// <summary>
        /// Only the validation step runs here, and its warning tells the user whether a centre or a
        /// worker is missing.
        /// </summary>
        public async void ClickImprimir()
        {
            Validate();
        }

        /// <summary>
        /// Like ClickImprimir, this runs the validation and does nothing else.
        /// </summary>
        public async void ClickEnviar()
        {
            Validate();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs from the constructor. Setting SelectedPeriodo to the current date and time already
        /// calls LoadEmpresas through the setter, and the explicit call below loads again.
        /// Afterwards every company and every worker is ticked.
        /// </summary>
        private void Initialize()
        {
            SelectedPeriodo = DateTime.Now;
            RegimenArtistas = true;
            RegimenToreros = true;

            LoadEmpresas();
            // LoadEmpresas has just assigned both collections, so neither loop sees null.
            // Companies are marked directly rather than through the select-all setter, so
            // BlockEmpresasSelectAll stays false.
            foreach (var empresa in Empresas)
            {
                empresa.IsSelected = true;
            }
            foreach (var trabajador in Trabajadores)
            {
                trabajador.IsSelected = true;
            }
        }

        /// <summary>
        /// Centres are checked before workers, and the method stops at the first failure. The
        /// centre test reads the centres' own flags across all companies, not the company flags.
        /// For example, company A with centre c1 unticked and company B with centre c2 ticked
        /// passes.
        /// </summary>
        public override bool Validate()
        {
            if (Empresas == null || Empresas.SelectMany(x => x.Centros).Where(y => y.IsSelected).Count() == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.CentrosError, MessageBoxImage.Warning);
                return false;
            }
            // A null list and a list with no ticked worker both give the same warning and a false
            // result.
            if (Trabajadores == null || Trabajadores.Where(item => item.IsSelected).Count() == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.TrabajadoresError, MessageBoxImage.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the companies with their centres and the workers of the selected centres for the
        /// period; both lists are set, empty when there is nothing to show.
        /// </summary>
        private void LoadEmpresas()
        {
            // The company list is fetched without the period; only the worker query in
            // UpdateTrabajadores uses SelectedPeriodo.
            Empresas = new ObservableCollection<EmpresaLaboralListadoDto>(ListadoService.GetEmpresasCentros());
            // An empty collection is assigned first, so the worker list is non-null even when
            // there are no companies and UpdateTrabajadores returns early.
            Trabajadores = new ObservableCollection<TrabajadorListadoDto>();
            UpdateTrabajadores();
        }

        /// <summary>
        /// Rebuilds Trabajadores from scratch for the selected centres of all companies and
        /// SelectedPeriodo. For example, company A with c1 ticked and c2 unticked, plus company B
        /// with c3 ticked, gives one query for [c1, c3]. With a null or empty company list, the
        /// worker list is left as it was.
        /// </summary>
        private void UpdateTrabajadores()
        {
            if (Empresas != null && Empresas.Count > 0)
            {
                if (Trabajadores != null)
                {
                    Trabajadores.Clear();
                }
                var listCentros = Empresas.SelectMany(x => x.Centros).Where(y => y.IsSelected).ToList();
                IList<TrabajadorListadoDto> lstTrabajadores = ListadoService.GetTrabajadores(listCentros, SelectedPeriodo);
                // The collection is created only when it is null and there is something to add.
                // With an empty result the foreach adds nothing, so a null list stays null without
                // error.
                if (Trabajadores == null && lstTrabajadores.Count > 0)
                {
                    Trabajadores = new ObservableCollection<TrabajadorListadoDto>();
                }
                foreach (var item in lstTrabajadores)
                {
                    Trabajadores.Add(item);
                }
            }
        }

        /// <summary>
        /// Copies the company's IsSelected flag onto every one of its centres. Any object that is
        /// not a company is ignored.
        /// </summary>
        private void ListenerEmpresa(object obj)
        {
            EmpresaLaboralListadoDto empresa = obj as EmpresaLaboralListadoDto;
            if (empresa != null)
            {
                if (empresa.IsSelected)
                {
                    foreach (var centro in empresa.Centros)
                    {
                        centro.IsSelected = true;
                    }
                }
                else
                {
                    foreach (var centro in empresa.Centros)
                    {
                        centro.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the worker list in step with a single centre's tick, but only while
        /// BlockEmpresasSelectAll is true. Ticking queries that centre's workers for
        /// SelectedPeriodo and appends them without checking for ones already listed. Unticking
        /// removes every listed worker whose IdCentro equals the centre's Id.
        /// </summary>
        private void ListenerCentro(object obj)
        {
            if (BlockEmpresasSelectAll)
            {
                CentroListadoDto centro = obj as CentroListadoDto;
                if (centro != null)
                {
                    if (centro.IsSelected)
                    {
                        IList<TrabajadorListadoDto> lstTrabajadores = ListadoService.GetTrabajadores(centro, SelectedPeriodo);
                        if (Trabajadores == null && lstTrabajadores.Count > 0)
                        {
                            Trabajadores = new ObservableCollection<TrabajadorListadoDto>();
                        }
                        foreach (var item in lstTrabajadores)
                        {
                            Trabajadores.Add(item);
                        }
                    }
                    else if (Trabajadores != null)
                    {
                        // Iterates over a copy, because removing items from the
                        // ObservableCollection while enumerating it directly would throw.
                        foreach (var item in new List<TrabajadorListadoDto>(Trabajadores))
                        {
                            if (item.IdCentro == centro.Id)
                            {
                                Trabajadores.Remove(item);
                            }
                        }
                    }
                }
            }
        }

        #endregion

    }
}
