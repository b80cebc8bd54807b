/*
 * Holds the company edit screen's shared state: the selected company and centre, the properties
 * derived from the centre, and the lookup lists behind the view's combos. Listeners are attached
 * through AddPropertyToListen: first for the company's own fields and cost centres, then, each
 * time a centre is selected, for that centre's collections and their items. After that, the editor
 * for the centre's social-security settings is resolved from the Unity container by type name. The
 * class also saves while keeping a sticky Guardado flag, handles the contextual menu's actions,
 * and looks up address data in LocationData.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores;
using Ralrolio.Evolution.Presentation.Helpers;
using Ralrolio.Evolution.Presentation.ViewModels.Empresas;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// The state of the company edit screen that its other pieces share: the selected centre, the
    /// lookup lists, the listeners of the centre's collections and the contextual menu.
    /// </summary>
    public partial class EditEmpresaLaboralViewModel : BaseEditEmpresaViewModel<EmpresaLaboralDto, EmpresaLaboralListDto>,
        IEditEmpresaLaboralViewModel, IHandle<ContextualMenuSelectedItemMessage>
    {
        #region Properties

        public IRalrolioSuperAdminProvider SuperAdminProvider { get; set; }

        public Helpers.ConveniosData ConveniosData { get; set; }

        public LocationData LocationData
        {
            get { return locationData; }
            set
            {
                locationData = value;
                NotifyOfPropertyChange(() => LocationData);
            }
        }

        public CentroDto SelectedCentro
        {
            get { return selectedCentro; }
            set
            {
                selectedCentro = value;
                NotifyOfPropertyChange(() => SelectedCentro);
                // SelectedCentroIsMainCentro, SelectedResponsable and CuentasCotizacion are read
                // through the centre, so the centre setter raises them as well. It attaches no
                // listeners; OnSelectedCentroChanged does that.
                NotifyOfPropertyChange(() => SelectedCentroIsMainCentro);
                NotifyOfPropertyChange(() => SelectedResponsable);
                NotifyOfPropertyChange(() => CuentasCotizacion);
            }
        }

        /// <summary>
        /// Null while no item is loaded; the company is taken from the edited item rather than kept
        /// in a field of its own.
        /// </summary>
        public EmpresaDto SelectedEmpresa => SelectedItem == null ? null : SelectedItem.Empresa;

        public bool SelectedCentroIsMainCentro => SelectedCentro != null && SelectedCentro.IsMainCentro;

        public CreditoFormacionContinuaDto SelectedCreditoFormacionContinua
        {
            get { return selectedCreditoFormacionContinua; }
            set
            {
                selectedCreditoFormacionContinua = value;
                NotifyOfPropertyChange(() => SelectedCreditoFormacionContinua);
            }
        }

        public VariacionDto SelectedVariacion
        {
            get { return selectedVariacion; }
            set
            {
                selectedVariacion = value;
                NotifyOfPropertyChange(() => SelectedVariacion);
            }
        }

        /// <summary>
        /// Shown only for a company identified by a NIF or NIE (a natural person).
        /// </summary>
        public Visibility FechaControlVisibility
        {
            get { return fechaControlVisibility; }
            set
            {
                fechaControlVisibility = value;
                NotifyOfPropertyChange(() => FechaControlVisibility);
            }
        }

        public IEditConfiguracionSeguridadSocialViewModel ConfiguracionSeguridadSocialPorRegimen
        {
            get { return configuracionSeguridadSocialPorRegimen; }
            set
            {
                configuracionSeguridadSocialPorRegimen = value;
                NotifyOfPropertyChange(() => ConfiguracionSeguridadSocialPorRegimen);
            }
        }

        /// <summary>
        /// Returns the centre's own collection, so additions go straight into the centre. It is
        /// null when there is no centre or the centre has no social-security settings.
        /// </summary>
        public ObservableCollection<CuentaCotizacionDto> CuentasCotizacion =>
            SelectedCentro == null || SelectedCentro.ConfiguracionSeguridadSocial == null ? null : SelectedCentro.ConfiguracionSeguridadSocial.CuentasCotizacion;

        public IList<ClausulaContratoDto> ClausulasMaestras
        {
            get
            {
                // Read on first access and kept from then on, without raising a change. If GetAll
                // returns null, every access calls the service again.
                if (clausulasMaestras == null)
                {
                    clausulasMaestras = ClausulaContratoService.GetAll();
                }
                return clausulasMaestras;
            }
        }

        public IList<ContratoDto> ContratosMaestros
        {
            get
            {
                // Cached the same way as ClausulasMaestras.
                if (contratosMaestros == null)
                {
                    contratosMaestros = ContratoService.GetAll();
                }
                return contratosMaestros;
            }
        }

        /// <summary>
        /// Read again from the service after InternalLoadingPlanesPension clears it.
        /// </summary>
        public IList<PlanPensionDto> PlanesPension
        {
            get
            {
                if (planesPension == null)
                {
                    planesPension = PlanPensionService.GetAll();
                }
                return planesPension;
            }
        }

        public IList<EpigrafeDto> ActividadesEconomicas
        {
            get { return actividadesEconomicas; }
            // The lookup setters raise their change so that the combos refresh when a list arrives
            // after the screen is already shown.
            set { actividadesEconomicas = value; NotifyOfPropertyChange(() => ActividadesEconomicas); }
        }

        public IList<AdministracionHaciendaSummaryDto> AdministracionesHacienda
        {
            get { return administracionesHacienda; }
            set { administracionesHacienda = value; NotifyOfPropertyChange(() => AdministracionesHacienda); }
        }

        public IList<AgenciaInemSummaryDto> AgenciasInem
        {
            get { return agenciasInem; }
            set { agenciasInem = value; NotifyOfPropertyChange(() => AgenciasInem); }
        }

        public IList<AgenciaTributariaPresentacionIrpfDto> AgenciasTributariasPresentacionIrpf
        {
            get { return agenciasTributariasPresentacionIrpf; }
            set { agenciasTributariasPresentacionIrpf = value; NotifyOfPropertyChange(() => AgenciasTributariasPresentacionIrpf); }
        }

        public IList<AutorizadoSistemaRedDto> AutorizadosSistemaRed
        {
            get { return autorizadosSistemaRed; }
            set { autorizadosSistemaRed = value; NotifyOfPropertyChange(() => AutorizadosSistemaRed); }
        }

        public IList<FormaPagoDto> FormasPago
        {
            get { return formasPago; }
            set { formasPago = value; NotifyOfPropertyChange(() => FormasPago); }
        }

        public IList<FormatoNombreDocumentosDto> FormatosDocumentos
        {
            get { return formatosDocumentos; }
            set { formatosDocumentos = value; NotifyOfPropertyChange(() => FormatosDocumentos); }
        }

        public IList<ModalidadPrevencionRiesgosLaboralesDto> ModalidadesPrevencionRiesgosLaborales
        {
            get { return modalidadesPrevencionRiesgosLaborales; }
            set { modalidadesPrevencionRiesgosLaborales = value; NotifyOfPropertyChange(() => ModalidadesPrevencionRiesgosLaborales); }
        }

        public IList<MutuaAccidenteDto> Mutuas
        {
            get { return mutuas; }
            set { mutuas = value; NotifyOfPropertyChange(() => Mutuas); }
        }

        public IList<RegimenDto> Regimenes
        {
            get { return regimenes; }
            set { regimenes = value; NotifyOfPropertyChange(() => Regimenes); }
        }

        public IList<TipoDomicilioDto> TiposDomicilio
        {
            get { return tiposDomicilio; }
            set { tiposDomicilio = value; NotifyOfPropertyChange(() => TiposDomicilio); }
        }

        public IList<TipoEmpresarioDto> TiposEmpresario
        {
            get { return tiposEmpresario; }
            set { tiposEmpresario = value; NotifyOfPropertyChange(() => TiposEmpresario); }
        }

        #endregion Properties

        #region Initialization

        private void Initialize()
        {
            // Only the listeners are attached here; the lookup lists load separately, through
            // LoadCombosParalelos.
            InitListeners();
        }

        /// <summary>
        /// Fills the lookup lists; the constructor runs it on a worker thread.
        /// </summary>
        private void LoadCombosParalelos()
        {
            // LocationData is loaded first, then each lookup list is requested in turn.
            LocationData.LoadSync();
            GetActividadesEconomicasAsync();
            GetAdministracionesHaciendaAsync();
            GetAgenciasInemAsync();
            GetAgenciasTributariasPresentacionIrpfAsync();
            GetAutorizadosSistemaRedAsync();
            GetFormasPagoAsync();
            GetFormatosDocumentosAsync();
            GetModalidadesPrevencionRiesgosLaboralesAsync();
            GetMutuasAsync();
            GetRegimenesAsync();
            GetTiposDomicilioAsync();
            GetTiposEmpresarioAsync();
        }

        /// <summary>
        /// The company's own listeners: its tax id, its fiscal address and its cost centres.
        /// </summary>
        private void InitPropertyListeners()
        {
            // Without an item or its company there is nothing to listen to, so no listener at all
            // is attached, cost centres included.
            if (SelectedItem == null || SelectedItem.Empresa == null)
            {
                return;
            }

            // A change to the fiscal address's postal code goes to
            // LocationAssignator.AssignProvincia.
            AddPropertyToListen(() => SelectedItem.Empresa.DomicilioFiscal.CodigoPostal, LocationAssignator.AssignProvincia);
            // The cost centres' collection is subscribed right after InicializarCentroCoste runs,
            // with no null check.
            InicializarCentroCoste();
            SelectedItem.CentrosCoste.CollectionChanged += CentroCoste_CollectionChanged;
        }

        private void OnSelectedCentroChanged(object changed)
        {
            // With no centre selected, nothing is attached and the social-security editor keeps
            // its previous value.
            if (SelectedCentro == null)
            {
                return;
            }

            // Listeners come first, then the editor for the centre's settings.
            InitCentroAggregates(SelectedCentro);
            InitConfiguracionSeguridadSocialViewModel();
        }

        /// <summary>
        /// Attaches the listeners of the centre's collections and of the items they hold.
        /// </summary>
        private void InitCentroAggregates(CentroDto centro)
        {
            // Each collection follows the same pattern: CollectionChanged handles later additions
            // and removals, and the loop attaches item listeners to the items already present.
            // Null collections are skipped.
            if (centro.Domicilios != null)
            {
                centro.Domicilios.CollectionChanged += DomiciliosOnCollectionChanged;
                foreach (var domicilio in centro.Domicilios)
                {
                    InitDomicilio(domicilio);
                }
            }

            if (centro.Representantes != null)
            {
                centro.Representantes.CollectionChanged += RepresentantesOnCollectionChanged;
                foreach (var representante in centro.Representantes)
                {
                    InitRepresentante(representante);
                }
            }

            if (centro.Contratos != null)
            {
                centro.Contratos.CollectionChanged += ContratosOnCollectionChanged;
                foreach (var contrato in centro.Contratos)
                {
                    InitContrato(contrato);
                }
            }

            // Bank accounts and calculation conditions get listeners on their current items only;
            // no CollectionChanged handler is attached to these two collections here.
            if (centro.CuentasBanco != null)
            {
                foreach (var cuenta in centro.CuentasBanco)
                {
                    InitCuentaBanco(cuenta);
                }
            }

            if (centro.CondicionesCalculo != null)
            {
                foreach (var condicion in centro.CondicionesCalculo)
                {
                    // A change to any condition's IsApplied calls
                    // CondicionCalculoIsAppliedChanged.
                    AddPropertyToListen(() => condicion.IsApplied, CondicionCalculoIsAppliedChanged);
                }
            }

            if (centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CuentasCotizacion != null)
            {
                // Only the contribution accounts' collection is watched here; the settings
                // themselves go to the editor resolved in OnSelectedCentroChanged.
                centro.ConfiguracionSeguridadSocial.CuentasCotizacion.CollectionChanged += CuentasCotizacion_CollectionChanged;
            }

            // Unlike the collections above, CreditosFormacionContinua and Departamentos are
            // subscribed with no null check, each right after its Inicializar call runs.
            InicializarCreditosFormacionContinua();
            centro.CreditosFormacionContinua.CollectionChanged += CreditosFormacionContinua_CollectionChanged;

            if (centro.Variaciones != null)
            {
                centro.Variaciones.CollectionChanged += Variaciones_CollectionChanged;
            }

            InicializarDepartamentos();
            centro.Departamentos.CollectionChanged += Departamentos_CollectionChanged;
        }

        private void InitCentroCoste(CentroCosteDto centroCoste)
        {
            if (centroCoste == null) return;
            // A null cost centre gets no listener; otherwise code changes go to
            // CentroCosteCodigoChanged.
            AddPropertyToListen(() => centroCoste.Codigo, CentroCosteCodigoChanged);
        }

        private void InitCreditoFormacionContinua(CreditoFormacionContinuaDto credito)
        {
            if (credito == null) return;
            // The year and the annual credit each have their own handler: a year change
            // recalculates the credit, and an annual-credit change updates it.
            AddPropertyToListen(() => credito.Anyo, CalcularCreditoFormacionContinua);
            AddPropertyToListen(() => credito.CreditoAnual, ActualizarCreditoFormacionContinua);
        }

        private void InitDepartamento(DepartamentoDto departamento)
        {
            if (departamento == null) return;
            AddPropertyToListen(() => departamento.Codigo, DepartamentoCodigoChanged);
        }

        private void InitContrato(ContratoCentroDto contrato)
        {
            if (contrato == null) return;
            // Picking another master contract runs ProcessClausulas.
            AddPropertyToListen(() => contrato.ContratoMaestro, ProcessClausulas);
        }

        private void InitRepresentante(RepresentanteDto representante)
        {
            if (representante == null) return;
            // Each representative gets three listeners: the tax id goes to ProcessNifCif, and each
            // signature flag goes to its own handler.
            AddPropertyToListen(() => representante.NifCif, ProcessNifCif);
            AddPropertyToListen(() => representante.FirmaSeguridadSocial, SoloUnCargoFirmaSeguridadSocial);
            AddPropertyToListen(() => representante.FirmaIrpf, SoloUnoCargoFirmaIRPF);
        }

        private void InitDomicilio(DomicilioDto domicilio)
        {
            if (domicilio == null) return;
            AddPropertyToListen(() => domicilio.CodigoPostal, LocationAssignator.AssignProvincia);
        }

        private void InitCuentaBanco(CuentaBancoDto cuenta)
        {
            // Unlike the other Init methods, this one has no null check and expects a non-null
            // account.
            AddPropertyToListen(() => cuenta.TipoCuenta, TipoCuentaChanged);
            AddPropertyToListen(() => cuenta.Banco, RellenarCuentaBanco);
            AddPropertyToListen(() => cuenta.Principal, CuentaPrincipalChanged);
        }

        /// <summary>
        /// Numbers an account whose kind changed after the other accounts of that kind in the centre.
        /// </summary>
        private void InicializarOrden(CuentaBancoDto cuenta, bool cambioTipo)
        {
            // Leaves Orden unchanged when the kind did not change, when there is no centre, or
            // when the centre has no accounts.
            if (cuenta == null || !cambioTipo || SelectedCentro == null || SelectedCentro.CuentasBanco == null)
            {
                return;
            }
            // Counts the other accounts of the same kind, so numbering starts at 0: with two
            // accounts already of kind X, an account changed to X gets Orden 2.
            cuenta.Orden = SelectedCentro.CuentasBanco.Count(x => x != cuenta && x.TipoCuenta == cuenta.TipoCuenta);
        }

        /// <summary>
        /// The editor of the social-security settings that fits the centre's regime.
        /// </summary>
        private void ResolveConfiguracionSeguridadSocialViewModel(ConfiguracionSeguridadSocialDto configuracion)
        {
            // The general editor is the default for any other settings type, null included;
            // otherwise the first matching type check below picks the regime's editor.
            string nombre = typeof(EditConfiguracionSeguridadSocialGeneralViewModel).Name;
            if (configuracion is ConfiguracionSeguridadSocialAgrarioDto)
            {
                nombre = typeof(EditConfiguracionSeguridadSocialAgrarioViewModel).Name;
            }
            else if (configuracion is ConfiguracionSeguridadSocialTaurinosArtistasDto)
            {
                nombre = typeof(EditConfiguracionSeguridadSocialArtistasViewModel).Name;
            }
            else if (configuracion is ConfiguracionSeguridadSocialMarDto)
            {
                nombre = typeof(EditConfiguracionSeguridadSocialMarViewModel).Name;
            }

            // The editor is resolved from the Unity container under the view-model type name, with
            // the settings passed to the "currentItem" constructor parameter. The as cast gives
            // null if the resolved screen does not implement the interface.
            ConfiguracionSeguridadSocialPorRegimen = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(nombre,
                new ParameterOverride("currentItem", configuracion)) as IEditConfiguracionSeguridadSocialViewModel;
        }

        #endregion Initialization

        #region Tax id

        private void RefreshVisibilityIfNif(object changed)
        {
            // Anything that is not a PersonaDto, or a PersonaDto with an empty tax id, counts as
            // not a natural person.
            var empresa = changed as PersonaDto;
            bool esPersonaFisica = empresa != null && !string.IsNullOrEmpty(empresa.NifCif)
                && (empresa.NifCif.ValidateNIF() || empresa.NifCif.ValidateNIE());
            // Visible only when the tax id passes ValidateNIF or ValidateNIE; any other id
            // collapses the date control.
            FechaControlVisibility = esPersonaFisica ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Offers the data of another representative with the same tax id.
        /// </summary>
        private void ShowSameRepresentante(object changed)
        {
            var representante = changed as RepresentanteDto;
            if (representante == null || string.IsNullOrEmpty(representante.NifCif))
            {
                return;
            }

            // A new representative is searched with no id to exclude, while a saved one excludes
            // its own Id so it does not match itself. Only the first match is offered.
            var existente = ((IEmpresaLaboralService)Service)
                .GetRepresetantesByNif(representante.NifCif, representante.IsNew ? (int?)null : representante.Id)
                .FirstOrDefault();
            if (existente != null && DisplayMessagesHelper.ShowMessageConfirmation(
                string.Format("Ya existe el representante {0} con el NIF {1}. ¿Desea usar sus datos?", existente.NombreCompleto, existente.NifCif),
                "Representante existente"))
            {
                // Only the name, surnames, birth date, email and mobile are copied; the tax id is
                // already equal and all other fields keep their values. Declining leaves the
                // representative unchanged.
                representante.Nombre = existente.Nombre;
                representante.Apellido = existente.Apellido;
                representante.SegundoApellido = existente.SegundoApellido;
                representante.FechaNacimiento = existente.FechaNacimiento;
                representante.Email = existente.Email;
                representante.Movil = existente.Movil;
            }
        }

        #endregion Tax id

        #region Configuration database lookups

        private TipoViaDto GetTipoViaFromBaseConf(string sigla)
        {
            // Road types are loaded on first use, and the match is on Codigo, trimmed and ignoring
            // case.
            if (LocationData.TiposVia == null)
            {
                LocationData.LoadTiposVia();
            }
            return LocationData.TiposVia == null ? null : LocationData.TiposVia.FirstOrDefault(x => string.Equals(x.Codigo, sigla?.Trim(), System.StringComparison.OrdinalIgnoreCase));
        }

        private ProvinciaDto GetProvinciaFromBaseConf(string provincia)
        {
            // Matches a province by name (trimmed, ignoring case) or by a code exactly equal to
            // the trimmed text. Provinces are not loaded here, so a null list gives null.
            return LocationData.Provincias == null ? null : LocationData.Provincias.FirstOrDefault(x =>
                string.Equals(x.Nombre, provincia?.Trim(), System.StringComparison.OrdinalIgnoreCase) || x.Codigo == provincia?.Trim());
        }

        private PoblacionDto GetPoblacionFromBaseConf(string poblacion, ProvinciaDto provincia)
        {
            // Towns are looked up only inside the given province; no province, or a province with
            // no towns, gives null.
            if (provincia == null || provincia.Poblaciones == null)
            {
                return null;
            }
            return provincia.Poblaciones.FirstOrDefault(x => string.Equals(x.Nombre, poblacion?.Trim(), System.StringComparison.OrdinalIgnoreCase));
        }

        #endregion Configuration database lookups

        #region Save

        public override bool Save()
        {
            // Guardado stays true once any save has succeeded: after a successful save and then a
            // failed one, Guardado is still true while the second call returns false.
            bool guardado = base.Save();
            Guardado = Guardado || guardado;
            return guardado;
        }

        private void InternalSave()
        {
            // Calls through the override, so saves started here also update Guardado.
            Save();
        }

        #endregion Save

        #region Contextual menu

        public void Handle(ContextualMenuSelectedItemMessage message)
        {
            // Messages whose item is not a ContextMenuOption are ignored, as are actions other
            // than the two below.
            var menuItem = message.SelectedItem as ContextMenuOption;
            if (menuItem == null)
            {
                return;
            }

            if (menuItem.Action == "TrabajadoresCentro" && SelectedItem != null && SelectedCentro != null)
            {
                // Reuses the worker list screen already open under its type name, or opens a new
                // one. ChangeTrabajadoresCentro then receives summary DTOs built from the edited
                // company and the selected centre.
                var pantalla = Conductor.GetScreenByKey(typeof(ListTrabajadorViewModel).Name) as ListTrabajadorViewModel
                    ?? OpenTrabajadoresCentro() as ListTrabajadorViewModel;
                ChangeTrabajadoresCentro(pantalla,
                    new EmpresaSelectableDto { Id = SelectedItem.Empresa.Id, Codigo = SelectedItem.Empresa.Codigo, NifCif = SelectedItem.Empresa.NifCif, NombreEmpresa = SelectedItem.Empresa.NombreEmpresa },
                    new CentroListDto { Id = SelectedCentro.Id, Codigo = SelectedCentro.Codigo, Nombre = SelectedCentro.Nombre });
            }
            else if (menuItem.Action == "CesionDatos" && SelectedItem != null)
            {
                // The data-transfer action needs only a loaded item, not a selected centre.
                CesionDeDatos();
            }
        }

        #endregion Contextual menu
    }
}
