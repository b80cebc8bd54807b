using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.NetContrata;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Caliburn.Micro;
using DevExpress.Xpf.Bars;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// The worker edit screen: the worker and its records (fichas). This piece holds the
    /// constructor, the services and state the other pieces share, and the set-up of the
    /// selected record.
    /// </summary>
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorViewModel
    {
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
            IAgenciaColocacionService agenciasColocacionService)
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
            trabajadorData = new TrabajadorData(service);

            // The company-change handler unsubscribes from this aggregator only, so the screen
            // keeps receiving the application's messages.
            EventAggregatorInterno = new EventAggregator();
            EventAggregatorInterno.Subscribe(this);

            // Set last: OnSelectedItemChanged loads the worker's record with the services above.
            SelectedItem = currentItem;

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
        private IEventAggregator EventAggregatorInterno { get; set; }

        #endregion

        #region Campos

        private FichaDto selectedFicha;
        private FichaListDto selectedFichaList;
        private ProrrogaContratoDto selectedProrrogaContrato;
        private ConceptoSalarialTrabajadorDto selectedConceptoSalarialTrabajador;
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
        private Visibility visibilityFormaPago = Visibility.Visible;
        private Visibility fichaPanelVisibility = Visibility.Visible;
        private Visibility generalPanelVisibility = Visibility.Visible;
        private bool loadingIndicatorVisible;
        private bool tiempoParcialIsEnabled;
        private bool actualizandoInfoDelCentro;
        private bool notificarConvenio = true;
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
                if (selectedFicha == value) return;
                selectedFicha = value;
                NotifyOfPropertyChange(() => SelectedFicha);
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
                if (selectedFichaList == value || !CanChangeSelectedFicha()) return;
                selectedFichaList = value;
                NotifyOfPropertyChange(() => SelectedFichaList);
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
                InitConceptoSalarial(value);
                NotifyOfPropertyChange(() => SelectedConceptoSalarialTrabajador);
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

            InitTrabajadorPropertyListeners(SelectedItem);
            centros = null;
            NotifyOfPropertyChange(() => Centros);
            if (SelectedItem.IsNew)
            {
                EsCentroAsignadoPorDefecto = true;
                OnCreateNewFicha(TrabajadorService.NewFicha(SelectedItem));
                return;
            }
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

            editTrabajadorHelper = new EditTrabajadorHelper(ficha, SelectedItem, AuthenticationProvider, TrabajadorService, NominasService);
            conceptosSalarialesCentro = null;
            datosAntiguedadData = null;

            Track(ficha);
            Track(ficha.DatosIdentificacion);
            Track(ficha.DatosContrato);
            Track(ficha.DatosContrato?.DatosContratoAfiliacion);
            Track(ficha.DatosIrpf);
            Track(ficha.DatosParametros?.FormasPago);
            Track(ficha.DatosConceptosSalariales);
            if (ficha.DatosIrpf?.CausasAAplicar != null)
                foreach (var causa in ficha.DatosIrpf.CausasAAplicar) Track(causa);

            InitFichaSyncListeners(ficha);
            AddPropertyToListen(() => ficha.DatosIdentificacion.CentroTrabajo, CentroChanged);
            AddPropertyToListen(() => ficha.DatosIdentificacion.ConvenioColectivo, ConvenioChanged);
            AddPropertyToListen(() => ficha.DatosContrato.FechaAlta, FechaAltaChanged);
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
                ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.CollectionChanged -= ConceptosSalarialesTrabajador_CollectionChanged;
                ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.CollectionChanged += ConceptosSalarialesTrabajador_CollectionChanged;
                foreach (var concepto in ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
                    InitConceptoSalarial(concepto);
            }

            if (ficha.DatosParametros?.FormasPago != null)
                FormaPagoChanged(ficha.DatosParametros.FormasPago);
            TiempoParcialIsEnabled = ficha.DatosContrato != null && ficha.DatosContrato.ContratoTiempoParcial;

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
            SelectableConceptosSalarialesChanged();
        }

        private void Track(Ralrolio.Core.Application.Dto.Base.BaseDto dto)
        {
            if (dto == null) return;
            dto.EnableTrackChanges();
            dto.UnsetPropertyChanged(OnPropertyChanged);
            dto.SetPropertyChanged(OnPropertyChanged);
        }

        private void InitConceptoSalarial(ConceptoSalarialTrabajadorDto concepto)
        {
            if (concepto == null) return;
            Track(concepto);
            AddPropertyToListen(() => concepto.ImporteReducido, ConceptosSalarialesImporteReducidoChanged);
            AddPropertyToListen(() => concepto.BrutoNetoTrabajador, BrutoNetoChanged);
            AddPropertyToListen(() => concepto.ConceptoSalarialMaestro, ConceptoSalarialMaestroChanged);
            editTrabajadorHelper?.InitConceptoSalarial(concepto);
        }

        private void ConceptoSalarialMaestroChanged(object changed)
        {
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
            if (e == null || e.NewItems == null) return;
            foreach (DatosCCCPagoDto datosCCC in e.NewItems)
                InitDatosCCCPago(datosCCC);
        }

        private void LoadTarifas()
        {
            var regimen = SelectedFicha?.DatosIdentificacion?.CentroTrabajo?.ConfiguracionSeguridadSocial?.RegimenLaboral;
            if (regimen != null)
                TrabajadorData.Tarifas = TrabajadorService.GetGruposTarifa(regimen.Value);
        }

        private void LoadCuentasBanco()
        {
            var centro = SelectedFicha?.DatosIdentificacion?.CentroTrabajo;
            CuentasBanco = centro == null ? null : EmpresaLaboralService.GetCuentasBanco(centro.Id);
        }

        private void LoadTiposCotizacionTrabajador()
        {
            TrabajadorData.LoadTiposCotizacionTrabajador().Wait();
        }

        /// <summary>
        /// A new record takes the first agreement of its work centre.
        /// </summary>
        private void SelectDefaultConvenio()
        {
            var centro = SelectedFicha.DatosIdentificacion.CentroTrabajo;
            if (centro == null || centro.Convenios == null) return;
            EsConvenioAsignadoPorDefecto = true;
            SelectedFicha.DatosIdentificacion.ConvenioColectivo = centro.Convenios.FirstOrDefault();
            EsConvenioAsignadoPorDefecto = false;
        }

        private void ProcessNif(object changed)
        {
            SelectedItem.NifCif = SelectedItem.NifCif?.Trim().ToUpperInvariant();
        }

        private void ProcessNaf(object changed)
        {
            SelectedItem.NAF = SelectedItem.NAF?.Trim();
        }

        private void OnTipoDocumentChanged(object changed)
        {
            NotifyOfPropertyChange(() => SelectedItem);
        }

        private void OnFechaNacimientoChanged(object changed)
        {
            NotifyOfPropertyChange(() => SelectedItem);
        }

        private void Afi_subItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerarAfi(e.Item.Content as string);
        }

        /// <summary>
        /// Saves the worker, and the record when it has changes. The wait loops of the other
        /// pieces watch guardando.
        /// </summary>
        private bool InternalSave(bool mostrarNotificacion)
        {
            guardando = true;
            IntentandoGuardar = true;
            try
            {
                if (SelectedFicha != null && SelectedFicha.HayCambios())
                {
                    if (!NoHaySolapeConIncidencias() || !InternalSaveFicha()) return false;
                    ResetFichaChanges();
                }
                else if (!base.Save())
                {
                    return false;
                }
                if (mostrarNotificacion)
                    DisplayMessagesHelper.ShowNotificationCustom(string.Format(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("TrabajadorGuardado"), SelectedItem));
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
            if (SelectedItem.HasChanges && !base.Save()) return false;
            var ficha = RunWithLoading(() => TrabajadorService.SaveFicha(SelectedItem.Id, SelectedFicha));
            if (ficha == null) return false;
            SelectedItem.Ficha = ficha;
            selectedFicha = null;
            SelectedFicha = ficha;
            SyncFichaList();
            InitSelectedFicha();
            SendTrabajadorSavedMessage(SelectedItem);
            return true;
        }

        #endregion
    }
}
