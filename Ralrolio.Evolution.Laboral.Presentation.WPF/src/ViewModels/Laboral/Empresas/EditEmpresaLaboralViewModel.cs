/*
 * Backs the editing screen for a company's labour data, with a main work centre and its other
 * centres. The constructor stores the services, seeds helper data, starts the combo loading on a
 * background task and runs the shared initialisation. Property listeners react to edits of the
 * selected centre and company. The FLC and FPHIB flags may ask whether to copy a value to the
 * other centres. Changing the NIF/CIF triggers processing and a visibility refresh. A new postal
 * code or a new company object reassigns the labour calendar. After the first InitListeners run,
 * each change of the edited item re-registers the listeners.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Criteria;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Ralrolio.Core.Presentation.Listeners.Criteria;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Presentation.Helpers;
using Ralrolio.Evolution.Presentation.Resources;
using Ralrolio.Evolution.Presentation.ViewModels.Empresas;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    [EditPermissionRestriction("CrudEmpresas")]
    public partial class EditEmpresaLaboralViewModel :
        BaseEditEmpresaViewModel<EmpresaLaboralDto, EmpresaLaboralListDto>,
        IEditEmpresaLaboralViewModel,
        IHandle<ContextualMenuSelectedItemMessage>
    {
        #region Properties

		/// <summary>
		/// Set only by InitListeners. Until then, OnSelectedItemChanged does not re-register
		/// listeners, so the first registration must come through InitListeners itself.
		/// </summary>
		private bool isInitialized;

        #endregion Properties

        #region Constructor

        public EditEmpresaLaboralViewModel(
            IWindowManager windowManager,
            IRalrolioUserService ralrolioUserService,
            IEventAggregator eventAggregator,
            IEmpresaLaboralService service,
            EmpresaLaboralDto currentItem,
            CentroDto selectedCentro,
            ILocationAssignator locationAssignator,
            IPersonaSearcher personaSearcher,
            ITrabajadorService trabajadorService,
            ICodigoCNAEService codigoCnaeService,
            IConvenioService convenioService,
            ICalendarioService calendarioService,
            ICategoriaService categoriaService,
            IConceptosSalarialesService conceptosService,
            IEmpresaService empresaService,
            IContratoService contratoService,
            IClausulaContratoService clausulaContratoService,
            IPlanPensionService planPensionService,
			IRalrolioAuthenticationProvider authenticationProvider,
            IRalrolioSuperAdminProvider superAdminProvider)
            : base(service, eventAggregator, currentItem, locationAssignator, personaSearcher)
        {
            this.WindowManager = windowManager;
            this.RalrolioUserService = ralrolioUserService;
            this.codigoCnaeService = codigoCnaeService;
            this.ConvenioService = convenioService;
            this.CalendarioService = calendarioService;
            this.CategoriaService = categoriaService;
            this.ConceptosService = conceptosService;
            this.TrabajadorService = trabajadorService;
            this.EmpresaService = empresaService;
            this.ContratoService = contratoService;
            this.PlanPensionService = planPensionService;
            this.ClausulaContratoService = clausulaContratoService;
            this.SuperAdminProvider = superAdminProvider;
            this.RalrolioAuthenticationProvider = authenticationProvider;


			// Built from the same convenio service that is stored on ConvenioService just above.
			this.ConveniosData = new Helpers.ConveniosData(convenioService);
            LocationData = new LocationData();
            // A centre that is still new (unsaved) is ignored here. SelectedCentro is filled later
            // from the edited item in OnSelectedItemChanged.
            if (selectedCentro != null && !selectedCentro.IsNew)
            {
                this.SelectedCentro = selectedCentro;
            }

            AddCriteriaBuilder(new TipoCuentaCriteriaBuilder());
			// LoadCombosParalelos runs on a thread-pool task that nothing here waits for, so it
			// can overlap with Initialize and InitializeVideoItems below.
			Task.Factory.StartNew(() => { LoadCombosParalelos(); });
            Initialize();
			InitializeVideoItems();
		}

		/// <summary>
		/// Registers every listener group and then sets isInitialized. Calling it again after that
		/// adds the listeners for the item now being edited.
		/// </summary>
		private void InitListeners()
		{
			InitPropertyListeners();
			InitLaboralPropertyListeners();
			InitPropertyListenersFlc();
			InitConfiguracionSeguridadSocialViewModel();

			isInitialized = true;

			// Two handlers are registered on the same NifCif property: one processes the value,
			// the other refreshes visibility.
			AddPropertyToListen(() => SelectedEmpresa.NifCif, ProcessNifCif);
			AddPropertyToListen(() => SelectedEmpresa.NifCif, RefreshVisibilityIfNif);
		}

		/// <summary>
		/// Se añaden propiedades para controlar el el check del flc
		/// </summary>
		private void InitPropertyListenersFlc()
		{
			// Each FLC or FPHIB flag on the selected centre gets its own handler. All of them end
			// in ProcessFlcAll with that flag's new value.
			AddPropertyToListen(() => SelectedCentro.FLC1FundacionLaboralConstruccionAsturias, ProcessAsignFlcConstruccion);
			AddPropertyToListen(() => SelectedCentro.FLCPagoAnual, ProcessAsignFlcAnual);
			AddPropertyToListen(() => SelectedCentro.FLCPagoMensual, ProcessAsignFlcMensual);
			AddPropertyToListen(() => SelectedCentro.FLCPagoSemestral, ProcessAsignFlcSemestral);
			AddPropertyToListen(() => SelectedCentro.FPHIB, ProcessAsignFPHIBSemestral);
		}

		/// <summary>
		/// Asignar valor FPHIB a los demás centros
		/// </summary>
		/// <param name="obj"></param>
		private void ProcessAsignFPHIBSemestral(object obj)
		{
			// A null sender is skipped. A sender that is not a CentroDto fails the direct cast.
			var centro = (CentroDto)obj;

			if (centro != null)
			{
				ProcessFlcAll(centro.FPHIB);
			}
		}

		/// <summary>
		/// Asignar valor FLcSemestral a los demás centros
		/// </summary>
		/// <param name="obj"></param>
		private void ProcessAsignFlcSemestral(object obj)
		{
			var centro = (CentroDto)obj;

			if (centro != null)
			{
				ProcessFlcAll(centro.FLCPagoSemestral);
			}
		}

		/// <summary>
		/// Asignar valor FlcMensual a los demás centros
		/// </summary>
		/// <param name="obj"></param>
		private void ProcessAsignFlcMensual(object obj)
		{
			var centro = (CentroDto)obj;

			if (centro != null)
			{
				ProcessFlcAll(centro.FLCPagoMensual);
			}
			
		}

		/// <summary>
		/// Asignar valor FlcAnual a los demás centros
		/// </summary>
		/// <param name="obj"></param>
		private void ProcessAsignFlcAnual(object obj)
		{
			var centro = (CentroDto)obj;

			if (centro != null)
			{
				ProcessFlcAll(centro.FLCPagoAnual);
			}
			
		}

		/// <summary>
		/// Asignar valor FlcConstrucción a los demás centros
		/// </summary>
		/// <param name="obj"></param>
		private void ProcessAsignFlcConstruccion(object obj)
		{
			var centro = (CentroDto)obj;

			if (centro != null)
			{
				ProcessFlcAll(centro.FLC1FundacionLaboralConstruccionAsturias);
			}
		}

		/// <summary>
		/// Procesar asignación de valor en la propiedad en todos los centros
		/// </summary>
		/// <param name="obj"></param>
		private void ProcessFlcAll(bool obj)
		{
			// The prompt appears only when all of these hold: the item has at least two centres,
			// the main centre is selected, and the flag was just turned on. For example, with 3
			// centres and the main one selected, ticking FLCPagoAnual asks the question, and
			// answering yes sets SetFLCCentros to true. If the flag is turned off, or the company
			// has one centre, SetFLCCentros is left unchanged.
			if (SelectedItem != null && SelectedItem.Centros != null && SelectedItem.Centros.Count > 1 && SelectedCentroIsMainCentro && obj)
			{
				if (DisplayMessagesHelper.ShowMessageConfirmation("¿Desea asignar el tipo de flc en los demás centros de la empresa?", "Asignación FLC centros"))
				{
					SelectedItem.SetFLCCentros = true;
				}
				else
				{
					SelectedItem.SetFLCCentros = false;
				}
			}
		}

		/// <summary>
		/// Convertimos siempre el nif a mayúsculas y autocompletamos la letra
		/// </summary>
		/// <param name="changed"></param>
		protected void PropertyInCentoChanged(object changed)
		{
			// The argument must be a PersonaDto. The NIF is upper-cased first, then the letter is
			// completed, and then the binding is notified so the view shows the normalised value.
			var persona = (PersonaDto)changed;
			persona.NifCifToUpper();
			persona.AutocompleteNifLetter();
			NotifyOfPropertyChange(() => persona.NifCif);

		}
		protected override void OnSelectedItemChanged()
		{
			// An item with no selected centre gets a new main centre from the service before base
			// handling runs, so the SelectedCentro assignment below never copies a null from an
			// existing item.
			if (SelectedItem != null && SelectedItem.SelectedCentro == null)
			{
				SelectedItem.SelectedCentro = ((IEmpresaLaboralService)this.Service).NewMainCentro(SelectedItem);
			}

			base.OnSelectedItemChanged();

			// Keeps this view model's SelectedCentro in step with the item's, or clears it when no
			// item is edited.
			this.SelectedCentro = SelectedItem == null ? null : SelectedItem.SelectedCentro;

            if (isInitialized)
            {
                InitListeners();
            }

            // Runs on every item change, whether or not the listeners have been initialised.
            RefreshVisibilityIfNif(SelectedEmpresa);

        }

        private void InitLaboralPropertyListeners()
        {
            // The centre listener and the centre aggregates are only set up when a centre is
            // selected. Without one, only the company-level listeners below are added.
            if (SelectedCentro != null)
            {
                AddPropertyToListen(() => SelectedCentro, OnSelectedCentroChanged);    
                InitCentroAggregates(SelectedCentro);
            }

            // A change to the fiscal address's postal code reassigns the labour calendar.
            AddPropertyToListen(() => SelectedItem.Empresa.DomicilioFiscal.CodigoPostal, AssignCalendarioLaboral);
            // Replacing the company object calls SelectedEmpresaCambiada, which re-registers these
            // listeners against the new object.
            AddPropertyToListen(() => SelectedItem.Empresa, SelectedEmpresaCambiada);

            InitPropertyListeners();
        }

		private void InitConfiguracionSeguridadSocialViewModel()
		{
			// The Social Security configuration view model is resolved only when the centre, its
			// configuration and its labour regime are all present. Otherwise it is left as it was.
			if (SelectedCentro != null && SelectedCentro.ConfiguracionSeguridadSocial != null && SelectedCentro.ConfiguracionSeguridadSocial.RegimenLaboral != null)
			{
				this.ResolveConfiguracionSeguridadSocialViewModel(SelectedCentro.ConfiguracionSeguridadSocial);
			}
		}

		private void SelectedEmpresaCambiada(object changed)
        {
            // Listeners are re-registered first so they follow the new company object, and then
            // the calendar is recalculated from its fiscal address.
            InitLaboralPropertyListeners();
            AssignCalendarioLaboral(SelectedItem.Empresa.DomicilioFiscal);
        }

        #endregion Constructor

        #region Fields

        private DatosCalendarioListDto selectedCalendario;
        private Visibility fechaControlVisibility;
        private readonly ICodigoCNAEService codigoCnaeService;
        private IConvenioService ConvenioService;
        private readonly ICalendarioService CalendarioService;
        private ICategoriaService CategoriaService;
        public IRalrolioUserService RalrolioUserService { get; set; }
        private IWindowManager WindowManager { get; set; }
        private LocationData locationData;
        private IList<TipoDomicilioDto> tiposDomicilio;
        private IList<ConceptoCRADto> conceptosCRA;
        private CentroDto selectedCentro;
        private IList<ModalidadPrevencionRiesgosLaboralesDto> modalidadesPrevencionRiesgosLaborales;
        private IList<MutuaAccidenteDto> mutuas;
        private IList<FormatoNombreDocumentosDto> formatosDocumentos;
        private IList<AgenciaInemSummaryDto> agenciasInem;
        private IList<RegimenDto> regimenes;
        private IEditConfiguracionSeguridadSocialViewModel configuracionSeguridadSocialPorRegimen;
        private IList<EpigrafeDto> actividadesEconomicas;
        private IList<AdministracionHaciendaSummaryDto> administracionesHacienda;
        private IList<AgenciaTributariaPresentacionIrpfDto> agenciasTributariasPresentacionIrpf;
        private IList<TipoEmpresarioDto> tiposEmpresario;
        private IList<FormaPagoDto> formasPago;
        private IList<CodigoCNAEListDto> codigosCnae;
        private IList<AutorizadoSistemaRedDto> autorizadosSistemaRed;
        private DomicilioDto selectedDomicilio;
        private IList<ConvenioListDto> conveniosAll;
        private IList<ConvenioListDto> convenios;
        private ConvenioListDto selectedListConvenio;
        private ConvenioEmpresaListDto selectedConvenio;
        private IList<BancoDto> bancos;
        private IList<ClausulaContratoDto> clausulasMaestras;
        private IList<ContratoDto> contratosMaestros;
        private ContratoCentroDto selectedContrato;
        private ClausulaContratoDto selectedClausulaMaestra;
        private IList<TipoNumeroDto> tiposNumero;
        private IList<CalificacionNumeroDto> calificacionesNumero;
        private IList<Evolution.Domain.Entities.Bancos.TipoCuentaBanco> tiposCuenta;
        private CreditoFormacionContinuaDto selectedCreditoFormacionContinua;
        private VariacionDto selectedVariacion;
        private IList<PlanPensionDto> planesPension;       
        public PlanPensionEmpresaDto SelectedPlanPension { get; set; }
        /// <summary>
        /// Public backing field for the lazy property below. Setting it to null makes the next read
        /// fetch the subkeys again.
        /// </summary>
        public IList<SubClavePercepcionIrpfDto> sublavesDeClaveL { get; set; }
        public IList<SubClavePercepcionIrpfDto> SublavesDeClaveL
        {
            get
            {
                // Loaded from the salary-concepts service on first read and cached after that.
                if (sublavesDeClaveL == null)
                {
                    sublavesDeClaveL = ConceptosService.GetSubclavesRetencionDeL();
                }
                return sublavesDeClaveL;
            }
        }

        public DatosCalendarioListDto SelectedCalendario
        {
            get { return selectedCalendario; }
            set
            {
                selectedCalendario = value;
                NotifyOfPropertyChange("SelectedCalendario");
            }
        }

        private IList<RalrolioUserDto> usuarios { get; set; }
        IList<Core.Presentation.Menu.ContextMenuOption> previousItems;
        IList<Core.Presentation.Menu.ContextMenuOption> nextItems;
        private IList<MenuItemLanguage> languages;
        public IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        public IList<RalrolioUserDto> Usuarios
        {
            get
            {
                // Fetched from the user service on first read. Assigning the list through the
                // setter replaces the cache and notifies the view.
                if (usuarios == null)
                {
                    usuarios = RalrolioUserService.GetUsers();
                }
                return usuarios;
            }
            set
            {
                usuarios = value;
                NotifyOfPropertyChange("Usuarios");
            }
        }

        public RalrolioUserDto SelectedResponsable
        {
            get
            {
                // Only the main centre has a responsible user. For any other centre the getter
                // returns null, whatever IdUserResponsable holds.
                if (!SelectedCentroIsMainCentro)
                    return null;

                // Finds the user whose Id equals the centre's IdUserResponsable. For example,
                // IdUserResponsable 0 gives null unless some user has Id 0.
                return Usuarios.Where(u => u.Id == SelectedCentro.IdUserResponsable).FirstOrDefault();
            }
            set
            {
                // Clearing the selection stores 0. Unlike the getter, the setter writes to
                // whichever centre is selected, main or not.
                SelectedCentro.IdUserResponsable = value == null ? 0 : value.Id;
                NotifyOfPropertyChange("SelectedResponsable");
            }
        }

        public Dictionary<TipoReciboNominaEnum, string> TiposReciboNominaEnum
        {
            get
            {
                // A new dictionary is built on every read. The bilingual payslip format is kept
                // only when ReciboNominaBilingue is enabled.
                var enumValues = ConfigManager.ReciboNominaBilingue() ? Ralrolio.Core.Infraestructure.Utils.EnumExtensions.GetTranslatedValues<TipoReciboNominaEnum>().ToDictionary(x => x.Key, x => x.Value) : Ralrolio.Core.Infraestructure.Utils.EnumExtensions.GetTranslatedValues<TipoReciboNominaEnum>().Where(x => x.Key != TipoReciboNominaEnum.RECIBOSALARIOSBILINGUE).ToDictionary(x => x.Key, x => x.Value);
                
                // This format is removed unless JaltaTo is enabled. With both settings off, both
                // formats are missing from the list.
                if (!ConfigManager.JaltaTo())
                {
                    enumValues = enumValues.Where(x => x.Key != TipoReciboNominaEnum.RECIBOSALARIOSMARTIN)
                    .ToDictionary(x => x.Key, x => x.Value);
                }
                return enumValues;
            }
        }

        public IClausulaContratoService ClausulaContratoService { get; set; }

        private IConceptosSalarialesService ConceptosService { get; set; }
        private ITrabajadorService TrabajadorService { get; set; }
        private IEmpresaService EmpresaService { get; set; }
        private IContratoService ContratoService { get; set; }
        private IPlanPensionService PlanPensionService { get; set; }

        private IRalrolioAuthenticationProvider AuthenticationProvider { get; set; }

        /// <summary>
        /// Plain auto-properties with no change notification, so bindings are not updated when they
        /// are set.
        /// </summary>
        public bool HasChangesEmpresaLaboral { get; set; }

        public bool Guardado { get; set; }

        #endregion Fields
    }
}
