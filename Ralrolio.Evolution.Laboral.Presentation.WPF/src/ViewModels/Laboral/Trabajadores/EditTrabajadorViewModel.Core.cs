/*
 * Builds the worker edit screen around the selected worker and one selected record (ficha) at a
 * time. The constructor stores the services; setting SelectedItem then loads the worker's first
 * record, or a new record for a new worker. InitSelectedFicha turns on change tracking for the
 * record and its parts, registers the property listeners that the other pieces implement, and
 * starts loading bank accounts and rate groups in the background. Saving goes through InternalSave
 * or InternalSaveFicha, which raise guardando while they run. The contextual menu offers only
 * permitted actions, keyed by names such as PrestamosEmbargosAnticipos that match the action
 * methods below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.NetContrata;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Deudas;
using Caliburn.Micro;
using DevExpress.Xpf.Bars;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// The worker edit screen: the worker and its records (fichas). This piece holds the
    /// constructor, the services and state the other pieces share, and the set-up of the
    /// selected record.
    /// </summary>
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorViewModel
    {
        /// <summary>
        /// The base receives no current item. SelectedItem is set further down, once every service
        /// and trabajadorData exist.
        /// </summary>
        public EditTrabajadorViewModel(
            IWindowManager windowManager,
            IEventAggregator eventAggregator,
            ITrabajadorService service,
            TrabajadorDto currentItem,
            IRalrolioAuthenticationProvider authenticationProvider,
            IAuthorizationManager authorizationManager,
            IEmpresaLaboralService empresaLaboralService,
            INominasService nominasService,
            ICalculoIRPFService calculoIRPFService,
            IAcumuladoIRPFService acumuladoIRPFService,
            IBloqueoDeProcesosService bloqueoDeProcesosService,
            ICategoriaService categoriaService,
            IClausulaContratoService clausulaContratoService,
            IMovimientoAfiliacionService movimientoAfiliacionService,
            INetContrataService netContrataService,
            IAgenciaColocacionService agenciasColocacionService,
            IListadoService listadoService,
            IDeclaracionService declaracionService,
            IGruposTarifaService<GrupoTarifaDto> gruposTarifaService)
            : base(service, eventAggregator, null)
        {
            WindowManager = windowManager;
            TrabajadorService = service;
            AuthenticationProvider = authenticationProvider;
            AuthorizationManager = authorizationManager;
            EmpresaLaboralService = empresaLaboralService;
            NominasService = nominasService;
            CalculoIRPFService = calculoIRPFService;
            AcumuladoIRPFService = acumuladoIRPFService;
            BloqueoDeProcesosService = bloqueoDeProcesosService;
            CategoriaService = categoriaService;
            ClausulaContratoService = clausulaContratoService;
            MovimientoAfiliacionService = movimientoAfiliacionService;
            NetContrataService = netContrataService;
            AgenciasColocacionService = agenciasColocacionService;
            ListadoService = listadoService;
            DeclaracionService = declaracionService;
            GruposTarifaService = gruposTarifaService;
            // Created before SelectedItem is set, because setting up the record uses
            // TrabajadorData.
            trabajadorData = new TrabajadorData(service);

            // The company-change handler unsubscribes from this aggregator only, so the screen
            // keeps receiving the application's messages.
            EventAggregatorInterno = new EventAggregator();
            // Subscribes the screen to its own aggregator, which is separate from the
            // eventAggregator passed to the base.
            EventAggregatorInterno.Subscribe(this);

            // Set last: OnSelectedItemChanged loads the worker's record with the services above.
            SelectedItem = currentItem;

            // The placement agencies load on a worker thread, and the constructor does not wait
            // for them.
            System.Threading.Tasks.Task.Run(() => ObtenerAgenciasColocacion());
            InitializeAfiItems();
            InitializeVideoItems();
        }

        #region Servicios

        private IWindowManager WindowManager { get; set; }
        private ITrabajadorService TrabajadorService { get; set; }
        private IRalrolioAuthenticationProvider AuthenticationProvider { get; set; }
        private IAuthorizationManager AuthorizationManager { get; set; }
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }
        private INominasService NominasService { get; set; }
        private ICalculoIRPFService CalculoIRPFService { get; set; }
        private IAcumuladoIRPFService AcumuladoIRPFService { get; set; }
        private IBloqueoDeProcesosService BloqueoDeProcesosService { get; set; }
        private ICategoriaService CategoriaService { get; set; }
        private IClausulaContratoService ClausulaContratoService { get; set; }
        private IMovimientoAfiliacionService MovimientoAfiliacionService { get; set; }
        private INetContrataService NetContrataService { get; set; }
        private IAgenciaColocacionService AgenciasColocacionService { get; set; }
        private IListadoService ListadoService { get; set; }
        private IDeclaracionService DeclaracionService { get; set; }
        private IGruposTarifaService<GrupoTarifaDto> GruposTarifaService { get; set; }
        private IEventAggregator EventAggregatorInterno { get; set; }

        #endregion

        #region Campos

        private FichaDto selectedFicha;
        private FichaListDto selectedFichaList;
        private ProrrogaContratoDto selectedProrrogaContrato;
        private ConceptoSalarialTrabajadorDto selectedConceptoSalarialTrabajador;
        /// <summary>
        /// Created once in the constructor. The other fields are set per worker or per record.
        /// </summary>
        private TrabajadorData trabajadorData;
        private DatosAntiguedadData datosAntiguedadData;
        private EditTrabajadorHelper editTrabajadorHelper;
        private IList<TrabajadorCentroDto> centros;
        private IList<ConceptoSalarialConvenioDto> conceptosSalarialesCentro;
        private IList<BancoDto> bancos;
        private IList<ClausulaContratoDto> clausulasMaestras;
        private IList<AgenciaColocacionDto> agenciasColocacion;
        private IList<CuentaBancoDto> cuentasBanco;
        private IList<PuestoTrabajoDto> puestosDeTrabajo;
        private IList<TrabajadorSustitutoDto> trabajadoresSustitutos;
        private BonificacionDto selectedBonificacion;
        private BonificacionTrabajadorDto selectedBonificacionTrabajador;
        private ClausulaContratoTrabajadorDto selectedClausula;
        private LineaAntiguedadCategoriaDto selectedLineaAntiguedad;
        private TrabajadorSustitutoDto selectedTrabajadorSustituto;
        private int selectedFichaTab;
        private string ejercicio;
        private decimal? salarioBrutoAnualEstimado;
        private decimal? salarioBrutoMensualEstimado;
        private decimal? retribucionesEjercicio;
        private decimal? retencionesEjercicio;
        private decimal? descuentosSegurosSociales;
        /// <summary>
        /// The payment-form section and the panels start out visible.
        /// </summary>
        private Visibility visibilityFormaPago = Visibility.Visible;
        private Visibility fichaPanelVisibility = Visibility.Visible;
        private Visibility generalPanelVisibility = Visibility.Visible;
        private bool loadingIndicatorVisible;
        private bool tiempoParcialIsEnabled;
        private bool actualizandoInfoDelCentro;
        private bool notificarConvenio = true;
        /// <summary>
        /// Marked volatile so that code on other threads sees each change to the flag without a
        /// cached value.
        /// </summary>
        private volatile bool guardando;

        #endregion

        #region Propiedades

        /// <summary>
        /// The record being edited. Each new record gets its listeners in InitSelectedFicha.
        /// </summary>
        public FichaDto SelectedFicha
        {
            get { return selectedFicha; }
            set
            {
                // Assigning the same instance does nothing, which is why
                // SaveFichaSelectedItemSelectedFicha clears the field first.
                if (selectedFicha == value) return;
                selectedFicha = value;
                NotifyOfPropertyChange(() => SelectedFicha);
                // IsDirty is notified along with the record, so bindings read it again for the new
                // record.
                NotifyOfPropertyChange(() => IsDirty);
            }
        }

        /// <summary>
        /// The row chosen in the records list; the change is refused while the current record has
        /// changes the user wants to keep.
        /// </summary>
        public FichaListDto SelectedFichaList
        {
            get { return selectedFichaList; }
            set
            {
                // When the row is the same or the change is refused, the field keeps its old value
                // and nothing is notified.
                if (selectedFichaList == value || !CanChangeSelectedFicha()) return;
                selectedFichaList = value;
                NotifyOfPropertyChange(() => SelectedFichaList);
                // A null row only clears the selection; no record is loaded.
                if (value != null)
                    ChangeSelectedFicha(value);
            }
        }

        public ProrrogaContratoDto SelectedProrrogaContrato
        {
            get { return selectedProrrogaContrato; }
            set
            {
                selectedProrrogaContrato = value;
                NotifyOfPropertyChange(() => SelectedProrrogaContrato);
            }
        }

        public ConceptoSalarialTrabajadorDto SelectedConceptoSalarialTrabajador
        {
            get { return selectedConceptoSalarialTrabajador; }
            set
            {
                selectedConceptoSalarialTrabajador = value;
                // Sets up tracking and listeners on the chosen item before the notifications. A
                // null value is ignored there.
                InitConceptoSalarial(value);
                NotifyOfPropertyChange(() => SelectedConceptoSalarialTrabajador);
                // BrutosNetosIsEnabled depends on the chosen item's calculation key, so it is
                // notified again.
                NotifyOfPropertyChange(() => BrutosNetosIsEnabled);
            }
        }

        /// <summary>
        /// Gross/net applies to every calculation key except the unit-price, percentage and
        /// agreed-amount keys.
        /// </summary>
        public bool BrutosNetosIsEnabled
        {
            get
            {
                var clave = SelectedConceptoSalarialTrabajador?.ClaveCalculo;
                // The result is false when no item is selected or the item has no key.
                return clave != null && clave != ClaveCalculoConceptoSalarial.Conformidad && clave != ClaveCalculoConceptoSalarial.Cuantioso
                       && clave != ClaveCalculoConceptoSalarial.PrecioUnitarioBasico && clave != ClaveCalculoConceptoSalarial.PrecioUnitarioBasicoCoeficiente
                       && clave != ClaveCalculoConceptoSalarial.Porcentaje;
            }
        }

        public TrabajadorData TrabajadorData
        {
            get { return trabajadorData; }
        }

        public IList<TrabajadorCentroDto> Centros
        {
            get
            {
                // Loaded lazily: read from the service once per company and kept until
                // InitTrabajador clears it. It is null when there is no worker or no company.
                if (centros == null && SelectedItem != null && SelectedItem.Empresa != null)
                    centros = TrabajadorService.GetCentros(SelectedItem.Empresa.Id);
                return centros;
            }
        }

        /// <summary>
        /// The salary items of the record's agreement; cached until the centres are reloaded.
        /// </summary>
        public IList<ConceptoSalarialConvenioDto> ConceptosSalarialesCentro
        {
            get
            {
                // Taken from the current record's helper. InitSelectedFicha sets it back to null
                // when it builds a new helper.
                if (conceptosSalarialesCentro == null && editTrabajadorHelper != null)
                    conceptosSalarialesCentro = editTrabajadorHelper.ConceptosSalarialesCentro;
                return conceptosSalarialesCentro;
            }
        }

        /// <summary>
        /// The agreement's salary items the worker does not have yet.
        /// </summary>
        public IList<ConceptoSalarialConvenioDto> SelectableConceptosSalariales
        {
            get
            {
                if (ConceptosSalarialesCentro == null || SelectedFicha == null || SelectedFicha.DatosConceptosSalariales == null)
                    return null;
                // Collects the codes the worker already uses, ignoring items without a master
                // concept. If the agreement has items A, B and C and the worker holds A, the
                // result is B and C. The list is rebuilt on every read.
                var usados = SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador
                    .Where(y => y.ConceptoSalarialMaestro != null).Select(y => y.ConceptoSalarialMaestro.Codigo).ToList();
                return ConceptosSalarialesCentro.Where(x => !usados.Contains(x.Codigo)).ToList();
            }
        }

        /// <summary>
        /// True while the screen saves; a record change asks no question meanwhile.
        /// </summary>
        private bool IntentandoGuardar { get; set; }

        /// <summary>
        /// True when the centre was filled in by default for a new worker, so no agreement
        /// question is asked.
        /// </summary>
        private bool EsCentroAsignadoPorDefecto { get; set; }

        /// <summary>
        /// The subcontract gateway is offered only to users with that permission.
        /// </summary>
        private bool NetContrataIsEnabled
        {
            // Checked with the authorization manager on every read.
            get { return AuthorizationManager.HasPermission("AccesoNetContrata"); }
        }

        /// <summary>
        /// The popup menu of Social Security affiliation movements (built in InitializeAfiItems).
        /// </summary>
        public BarManager AfiPopupControlContainer { get; private set; }

        #endregion

        #region Metodos

        /// <summary>
        /// Loads the worker's first record (a new worker gets a new one) once the worker is set.
        /// </summary>
        private void InitTrabajador()
        {
            if (SelectedItem == null) return;

            // Listeners are attached to the worker before any record is loaded.
            InitTrabajadorPropertyListeners(SelectedItem);
            // The centre list belongs to the worker's company, so it is cleared and read again for
            // the new worker.
            centros = null;
            NotifyOfPropertyChange(() => Centros);
            if (SelectedItem.IsNew)
            {
                // Marked as a default centre, so loading it raises no agreement question.
                EsCentroAsignadoPorDefecto = true;
                // A new worker has no records. The service builds one, OnCreateNewFicha makes it
                // current, and the list-row path below is skipped.
                OnCreateNewFicha(TrabajadorService.NewFicha(SelectedItem));
                return;
            }
            // Clearing the field first lets the setter pass its same-row check even when the first
            // row is already selected, so the record is loaded again.
            selectedFichaList = null;
            SelectedFichaList = SelectedItem.Fichas?.FirstOrDefault();
        }

        /// <summary>
        /// Sets up the selected record: change tracking on it and its parts, the listeners of the
        /// other pieces, and the lists that depend on it.
        /// </summary>
        private void InitSelectedFicha()
        {
            var ficha = SelectedFicha;
            if (ficha == null) return;

            // One helper per record, built from the record, the worker and the services. The
            // cached lists below are reset so they are read again from this helper.
            editTrabajadorHelper = new EditTrabajadorHelper(ficha, SelectedItem, AuthenticationProvider, TrabajadorService, NominasService);
            conceptosSalarialesCentro = null;
            datosAntiguedadData = null;

            // Each part is tracked on its own, and Track skips null parts.
            Track(ficha);
            Track(ficha.DatosIdentificacion);
            Track(ficha.DatosContrato);
            Track(ficha.DatosContrato?.DatosContratoAfiliacion);
            Track(ficha.DatosIrpf);
            Track(ficha.DatosParametros?.FormasPago);
            Track(ficha.DatosConceptosSalariales);
            // Every IRPF cause is tracked individually, so a change on any of them reaches
            // OnPropertyChanged.
            if (ficha.DatosIrpf?.CausasAAplicar != null)
                foreach (var causa in ficha.DatosIrpf.CausasAAplicar) Track(causa);

            InitFichaSyncListeners(ficha);
            AddPropertyToListen(() => ficha.DatosIdentificacion.CentroTrabajo, CentroChanged);
            AddPropertyToListen(() => ficha.DatosIdentificacion.ConvenioColectivo, ConvenioChanged);
            AddPropertyToListen(() => ficha.DatosContrato.FechaAlta, FechaAltaChanged);
            // FechaAlta gets three listeners, each registered separately.
            AddPropertyToListen(() => ficha.DatosContrato.FechaAlta, SyncFechaAltaFechaAntiguedad);
            AddPropertyToListen(() => ficha.DatosContrato.FechaAlta, CalculateFechaPrimerVencimiento);
            AddPropertyToListen(() => ficha.DatosContrato.FechaBaja, FechaBajaChanged);
            AddPropertyToListen(() => ficha.DatosContrato.NotificarAfiAlta, NotificarAfiAlta);
            AddPropertyToListen(() => ficha.DatosContrato.NotificarAfiBaja, NotificarAfiBaja);
            AddPropertyToListen(() => ficha.DatosIrpf.ClavePercepcionIrpf, ClavePercepcionIrpfChanged);
            AddPropertyToListen(() => ficha.DatosIrpf.SubClavePercepcionIrpf, SubClavePercepcionIrpfChanged);
            AddPropertyToListen(() => ficha.DatosIrpf.TrabajadorNoResidente, TrabajadorResidenteChanged);
            AddPropertyToListen(() => ficha.DatosParametros.FormasPago.FormaDePago, FormaPagoChanged);
            AddPropertyToListen(() => ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios, PorcentajeReduccionSalariosChanged);
            AddPropertyToListen(() => ficha.DatosIrpf.CausasAAplicar[0].IsApplied, ListenerCausasIrpf);

            if (ficha.DatosConceptosSalariales != null)
            {
                // Removing the handler before adding it keeps a single handler even when the same
                // record is set up twice, as happens after a save.
                ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.CollectionChanged -= ConceptosSalarialesTrabajador_CollectionChanged;
                ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.CollectionChanged += ConceptosSalarialesTrabajador_CollectionChanged;
                // Items already present get the same set-up that a newly selected item gets.
                foreach (var concepto in ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
                    InitConceptoSalarial(concepto);
            }

            if (ficha.DatosParametros?.FormasPago != null)
                FormaPagoChanged(ficha.DatosParametros.FormasPago);
            // The part-time fields follow the contract, and are disabled when there is no
            // contract.
            TiempoParcialIsEnabled = ficha.DatosContrato != null && ficha.DatosContrato.ContratoTiempoParcial;

            // Bank accounts and rate groups load on worker threads. The contribution types load on
            // the next line, which waits for them.
            System.Threading.Tasks.Task.Run(() => LoadCuentasBanco());
            System.Threading.Tasks.Task.Run(() => LoadTarifas());
            LoadTiposCotizacionTrabajador();

            NotifyOfPropertyChange(() => SelectedFicha);
            NotifyOfPropertyChange(() => ClausulasMaestras);
            NotifyOfPropertyChange(() => DatosAntiguedadData);
            NotifyOfPropertyChange(() => HasRegimenAgrario);
            NotifyOfPropertyChange(() => HasRegimenArtistas);
            NotifyOfPropertyChange(() => HasRegimenEmpleadosHogar);
            NotifyOfPropertyChange(() => SelectedRegimenIsFrutasHortalizas);
            // The notifications come last, after every list and flag above is set, so bindings
            // read the finished state.
            SelectableConceptosSalarialesChanged();
        }

        private void Track(Ralrolio.Core.Application.Dto.Base.BaseDto dto)
        {
            if (dto == null) return;
            dto.EnableTrackChanges();
            // Unsubscribing first keeps a single OnPropertyChanged handler when a DTO is tracked
            // again.
            dto.UnsetPropertyChanged(OnPropertyChanged);
            dto.SetPropertyChanged(OnPropertyChanged);
        }

        private void InitConceptoSalarial(ConceptoSalarialTrabajadorDto concepto)
        {
            // A null item is ignored, so clearing the selection sets nothing up.
            if (concepto == null) return;
            Track(concepto);
            AddPropertyToListen(() => concepto.ImporteReducido, ConceptosSalarialesImporteReducidoChanged);
            AddPropertyToListen(() => concepto.BrutoNetoTrabajador, BrutoNetoChanged);
            AddPropertyToListen(() => concepto.ConceptoSalarialMaestro, ConceptoSalarialMaestroChanged);
            // The helper may not exist yet, before the first record is set up.
            editTrabajadorHelper?.InitConceptoSalarial(concepto);
        }

        private void ConceptoSalarialMaestroChanged(object changed)
        {
            // Changing an item's master concept changes which agreement items are still free.
            SelectableConceptosSalarialesChanged();
        }

        private void SelectableConceptosSalarialesChanged()
        {
            NotifyOfPropertyChange(() => ConceptosSalarialesCentro);
            NotifyOfPropertyChange(() => SelectableConceptosSalariales);
            NotifyOfPropertyChange(() => ConceptosSalarialesNewRowPosition);
        }

        private void InitDepartamentoAsociado(DepartamentoAsociadoDto departamento)
        {
            Track(departamento);
        }

        private void InitDatosCCC(FichaDto ficha)
        {
            // Requires the record to have its payment data and payment forms.
            foreach (var datosCCC in ficha.DatosParametros.FormasPago.DatosCCCPago)
                InitDatosCCCPago(datosCCC);
        }

        private void InitDatosCCCPago(DatosCCCPagoDto datosCCC)
        {
            Track(datosCCC);
            AddPropertyToListen(() => datosCCC.CodigoIban, CodigoIbanChanged);
            AddPropertyToListen(() => datosCCC.Excesos, SoloUnExceso);
        }

        private void DatosCCCPagoCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only added items are set up; removals and resets are ignored.
            if (e == null || e.NewItems == null) return;
            foreach (DatosCCCPagoDto datosCCC in e.NewItems)
                InitDatosCCCPago(datosCCC);
        }

        private void LoadTarifas()
        {
            // Runs on a worker thread (started by InitSelectedFicha) and stores the list in
            // TrabajadorData.
            TrabajadorData.Tarifas = GruposTarifaService.GetAll();
        }

        private void LoadCuentasBanco()
        {
            var centro = SelectedFicha?.DatosIdentificacion?.CentroTrabajo;
            // No centre means no accounts, so the list is set to null.
            CuentasBanco = centro == null ? null : EmpresaLaboralService.GetCuentasBanco(centro.Id);
        }

        private void LoadTiposCotizacionTrabajador()
        {
            // Blocks until the contribution types are loaded.
            TrabajadorData.LoadTiposCotizacionTrabajador().Wait();
        }

        /// <summary>
        /// A new record takes the first agreement of its work centre.
        /// </summary>
        private void SelectDefaultConvenio()
        {
            // Requires a selected record with identification data.
            var centro = SelectedFicha.DatosIdentificacion.CentroTrabajo;
            if (centro == null || centro.Convenios == null) return;
            // The flag is true only while the assignment runs, so any code that reads
            // EsConvenioAsignadoPorDefecto during it treats the agreement as a default one.
            EsConvenioAsignadoPorDefecto = true;
            var convenio = centro.Convenios.FirstOrDefault();
            // Takes the centre's first agreement, projected to its list form. With an empty list,
            // the record's agreement is cleared.
            SelectedFicha.DatosIdentificacion.ConvenioColectivo = convenio == null ? null : convenio.ProjectedAs<ConvenioEmpresaListDto>();
            EsConvenioAsignadoPorDefecto = false;
        }

        private void ProcessNif(object changed)
        {
            // " 12345678z " becomes "12345678Z"; null stays null.
            SelectedItem.NifCif = SelectedItem.NifCif?.Trim().ToUpperInvariant();
        }

        private void ProcessNaf(object changed)
        {
            // Only trimmed; the letter case is kept.
            SelectedItem.NAF = SelectedItem.NAF?.Trim();
        }

        private void OnTipoDocumentChanged(object changed)
        {
            // Notifies the whole worker again, so bindings that depend on the document type read
            // it afresh.
            NotifyOfPropertyChange(() => SelectedItem);
        }

        private void OnFechaNacimientoChanged(object changed)
        {
            NotifyOfPropertyChange(() => SelectedItem);
        }

        private void Afi_subItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The clicked item's content is passed on as the movement. Content that is not a
            // string arrives as null.
            GenerarAfi(e.Item.Content as string);
        }

        /// <summary>
        /// Saves the worker, and the record when it has changes. The wait loops of the other
        /// pieces watch guardando.
        /// </summary>
        private bool InternalSave(bool mostrarNotificacion)
        {
            // Both flags are cleared in finally, on every return path and on exceptions.
            guardando = true;
            IntentandoGuardar = true;
            try
            {
                // A record with changes is saved through SaveFichaBool and its result is returned.
                // That path does not run base.Save or show the notification here.
                if (SelectedFicha != null && SelectedFicha.HayCambios())
                    return SaveFichaBool();
                // Otherwise only the worker is saved, and a failed save returns false without a
                // notification.
                if (!base.Save())
                    return false;
                if (mostrarNotificacion)
                    DisplayMessagesHelper.ShowNotificationCustom(string.Format(ResourceProviderFactory.TranslateLabel("TrabajadorGuardado"), SelectedItem));
                return true;
            }
            finally
            {
                IntentandoGuardar = false;
                guardando = false;
            }
        }

        /// <summary>
        /// Saves the worker with the selected record through the service.
        /// </summary>
        private bool InternalSaveFicha()
        {
            // Validation runs before guardando is raised, and an invalid record returns false at
            // once.
            if (!ValidateFicha()) return false;
            guardando = true;
            try
            {
                return SaveFichaSelectedItemSelectedFicha();
            }
            finally
            {
                guardando = false;
            }
        }

        private bool SaveFichaSelectedItemSelectedFicha()
        {
            // A new or changed worker is saved first, so it has the Id that the record is saved
            // under.
            if ((SelectedItem.IsNew || SelectedItem.HasChanges) && !base.Save()) return false;
            // A null result from the service counts as a failed save and leaves the current record
            // as it was.
            var ficha = RunWithLoading(() => TrabajadorService.SaveFicha(SelectedItem.Id, SelectedFicha));
            if (ficha == null) return false;
            SelectedItem.Ficha = ficha;
            // Clearing the field lets the setter notify even when the service returned the same
            // instance.
            selectedFicha = null;
            SelectedFicha = ficha;
            SyncFichaList();
            // The saved record is set up again, so tracking and listeners move to the instance the
            // service returned.
            InitSelectedFicha();
            // Tells the rest of the application that the worker was saved.
            SendTrabajadorSavedMessage(SelectedItem);
            return true;
        }

        #endregion

        #region Acciones del menu

        /// <summary>
        /// The contextual menu of the screen: the actions Handle(ContextualMenuSelectedItemMessage)
        /// runs, those the user has permission for.
        /// </summary>
        private IList<ContextMenuOption> GetContextualMenuOptions()
        {
            // Each key is both the action name and the translation key of its title, and the flag
            // says whether the action is offered. Loans, garnishments and advances are always
            // offered.
            var opciones = new List<KeyValuePair<string, bool>>
            {
                new KeyValuePair<string, bool>("CalcularNomina", IsEnabledCalcularNomina),
                new KeyValuePair<string, bool>("CalcularPagasNomina", IsEnabledCalcularNomina),
                new KeyValuePair<string, bool>("SimularNomina", IsEnabledCalcularNomina),
                new KeyValuePair<string, bool>("CalcularIRPF", IsEnabledCalcularIRPF),
                new KeyValuePair<string, bool>("PrestamosEmbargosAnticipos", true),
                new KeyValuePair<string, bool>("ListadoResumenMensualRegistroJornadas", IsEnabledRegistroJornadas),
                new KeyValuePair<string, bool>("HistoricoSalarios", IsEnabledHistoricoSalarios),
                new KeyValuePair<string, bool>("DetalleHistoricoDeRetribuciones", IsEnabledDetalleHistoricoDeRetribuciones),
                new KeyValuePair<string, bool>("HistoricoCalculoIrpf", IsEnabledHistoricoCalculoIrpf),
                new KeyValuePair<string, bool>("GetModelo145", IsEnabledModelo145),
                new KeyValuePair<string, bool>("AbrirAnotaciones", IsEnableAnotaciones),
                new KeyValuePair<string, bool>("DetalleCentro", IsEnabledDetalleCentro),
                new KeyValuePair<string, bool>("FormacionComplementaria", IsEnabbledFormacionComplementaria),
                new KeyValuePair<string, bool>("AbrirCuadroConceptos", IsEnabbledcuadroConceptos),
                new KeyValuePair<string, bool>("AbrirHistoricoCotizacion", IsEnabbledHistoricoCotizacion),
            };
            // Disabled entries are dropped, and the rest keep the order above.
            return opciones.Where(o => o.Value)
                .Select(o => new ContextMenuOption { Title = ResourceProviderFactory.TranslateLabel(o.Key), Action = o.Key }).ToList();
        }

        private void PrestamosEmbargosAnticipos()
        {
            // The popup is resolved from the container, with constructor arguments overridden by
            // parameter name, so the names here must match the popup's parameters. Requires a
            // record with identification data.
            var model = ContainerBootstrapper.Container.Resolve<IPopupPrestamosYEmbargos>(
                new ParameterOverride("trabajador", TrabajadorService.GetDeudasTrabajador(SelectedItem.Id)),
                new ParameterOverride("cuentasBanco", CuentasBanco),
                new ParameterOverride("convenio", SelectedFicha.DatosIdentificacion.ConvenioColectivo),
                new ParameterOverride("windowManager", WindowManager));
            MostrarPopupPrestamosYEmbargos(model);
        }

        /// <summary>
        /// The monthly summary of the record's working-time register for a period the user picks.
        /// </summary>
        private void ListadoResumenMensualRegistroJornadas()
        {
            var periodoViewModel = SelectDateRange(ResourceProviderFactory.TranslateLabel("ListadoResumenMensualRegistroJornadas"));
            // A null result means the user cancelled the period choice.
            if (periodoViewModel == null) return;
            var periodo = periodoViewModel.Periodo;
            var registros = RunWithLoading(() => ListadoService.GetRegistrosResumenHorasJornada(new List<TrabajadorDto> { SelectedItem }, periodo, SelectedFicha.Id));
            // No data means either no result or a first group with no rows. In that case a warning
            // is shown instead of an empty report.
            if (registros == null || registros.Count == 0 || registros[0].Count == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.InformeSinDatos, MessageBoxImage.Warning);
                return;
            }
            // The print tool is disposed once the preview dialog returns.
            using (var reportPrintTool = new DevExpress.XtraReports.UI.ReportPrintTool(CreateReportResumenMensualRegistroJornadas(registros, periodo)))
            {
                reportPrintTool.ShowRibbonPreviewDialog();
            }
        }

        /// <summary>
        /// The IRPF accumulations of the workers: the screen under that permission.
        /// </summary>
        private void DetalleHistoricoDeRetribuciones()
        {
            // The screen is resolved by the name of its view model type and activated through the
            // Conductor.
            Conductor.ActivateItem(ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(ListAcumuladoIRPFViewModel).Name));
        }

        /// <summary>
        /// The salary history: the screen the menu opens under the same permission.
        /// </summary>
        private void HistoricoSalarios()
        {
            // Resolved under the name that the listings constants give for the salary list.
            Conductor.ActivateItem(ContainerBootstrapper.Container.Resolve<DXDockingScreen>(ListadosLaboralesConstantes.CreaListadoSueldoTrabajadorViewModelName()));
        }

        /// <summary>
        /// Prints the worker's form 145 (data for the payer) into a folder the user picks.
        /// </summary>
        private void GetModelo145()
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // Cancelling the folder choice does nothing.
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                var ruta = RunWithLoading(() => new DeclaracionHelper(DeclaracionService).ImprimirModelo145(SelectedItem, SelectedFicha, dialog.SelectedPath));
                // An empty path means nothing was written, so nothing is opened. Otherwise the
                // file opens with its associated program.
                if (!string.IsNullOrEmpty(ruta))
                    System.Diagnostics.Process.Start(ruta);
            }
        }

        private void ModificarVariacion()
        {
            // Works on the record's last variation, or on null when the record has none.
            editTrabajadorHelper.ModificarVariacion(SelectedFicha.Variaciones?.LastOrDefault(), EmpresaLaboralService, WindowManager);
        }

        /// <summary>
        /// Removes the selected salary item from the record; the agreement items it frees become
        /// selectable again.
        /// </summary>
        private void DeleteConceptoSalarial()
        {
            var conceptos = SelectedFicha?.DatosConceptosSalariales?.ConceptosSalarialesTrabajador;
            if (SelectedConceptoSalarialTrabajador == null || conceptos == null) return;
            conceptos.Remove(SelectedConceptoSalarialTrabajador);
            // The selection moves to the first remaining item, or to null when none is left.
            SelectedConceptoSalarialTrabajador = conceptos.FirstOrDefault();
            SelectableConceptosSalarialesChanged();
            // The estimated gross salary is recomputed without the removed item.
            editTrabajadorHelper?.ActualizarSalarioBrutoEstimado(SelectedFicha);
        }

        /// <summary>
        /// Tells where the affiliation file was written and, when asked, opens the Social
        /// Security's SILTRA program.
        /// </summary>
        private void MostrarMensajeAbrirRutaFicheroSiltra(string titulo, string mensaje, string preguntaAbrirSiltra, string mensajeSiltra, bool activeSiltra)
        {
            // When SILTRA is not active, only an information message is shown.
            if (!activeSiltra)
            {
                DisplayMessagesHelper.ShowMessageBox(titulo, mensaje, MessageBoxImage.Information);
                return;
            }
            // The question is appended to the message. When the user confirms, mensajeSiltra is
            // shown as a second message.
            if (DisplayMessagesHelper.ShowConfirmationBox(titulo, mensaje + Environment.NewLine + preguntaAbrirSiltra))
                DisplayMessagesHelper.ShowMessageBox(titulo, mensajeSiltra, MessageBoxImage.Information);
        }

        #endregion
    }
}
