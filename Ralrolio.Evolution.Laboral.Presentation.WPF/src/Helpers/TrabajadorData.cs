/*
 * Supplies the option lists and enum-to-text dictionaries that a WPF form binds to. Table data
 * comes through an ITrabajadorService and enum texts come through EnumExtensions. Some list
 * properties fill themselves synchronously on first read when a service is present. Others stay
 * null until a matching Load method runs the service call on Task.Run and assigns the result
 * through the setter, whose NotifyOfPropertyChange tells bindings to read again. Dictionary
 * properties have no backing field and are rebuilt on every read, while Regimen is shared state
 * that filters what CausasBajaCertEmpresa returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Unity;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    /// <summary>
    /// Derives from Caliburn.Micro's PropertyChangedBase so that setters can raise PropertyChanged
    /// through NotifyOfPropertyChange. Each instance keeps its own cached lists, so a second
    /// instance queries the service again for every list it needs.
    /// </summary>
    public class TrabajadorData : PropertyChangedBase
    {
        /// <summary>
        /// Takes the service used by every lookup. If null is passed, the lazy getters skip loading
        /// and keep returning null, because they test TrabajadorService before calling it.
        /// </summary>
        public TrabajadorData(ITrabajadorService trabajadorService)
        {
            TrabajadorService = trabajadorService;
        }

        /// <summary>
        /// Resolves the service from the Unity-based ContainerBootstrapper, so this overload relies
        /// on the container being able to supply an ITrabajadorService when the instance is built.
        /// </summary>
        public TrabajadorData()
        {
            TrabajadorService = ContainerBootstrapper.Resolve<ITrabajadorService>();
        }

        /// <summary>
        /// Backing field for Regimen. Null means no regime is chosen, and in that case
        /// CausasBajaCertEmpresa applies no filter.
        /// </summary>
        private RegimenEnum? regimen;

        public RegimenEnum? Regimen
        {
            get { return regimen; }
            // Only a real change is processed. Switching to or from Agrario changes what
            // CausasBajaCertEmpresa returns, so views bound to it are told to read it again.
            set
            {
                if (regimen != value)
                {
                    // Example: from null to Agrario the new value matches and a change is raised;
                    // from Agrario to null, anterior matches and a change is raised; between two
                    // values that are both not Agrario nothing is raised, since the filtered list
                    // would be the same.
                    RegimenEnum? anterior = regimen;
                    regimen = value;

                    if (regimen == RegimenEnum.Agrario || anterior == RegimenEnum.Agrario)
                    {
                        this.NotifyOfPropertyChange(() => CausasBajaCertEmpresa);
                    }
                }
            }
        }

        /// <summary>
        /// Calls GetClavesCalculoConceptoSalarial on every read, with no caching field, so each
        /// binding evaluation asks the service again.
        /// </summary>
        public Dictionary<ClaveCalculoConceptoSalarial, string> ClavesCalculoConceptoSalarial
        {
            get { return TrabajadorService.GetClavesCalculoConceptoSalarial(); }
        }

        /// <summary>
        /// Set once by a constructor. Every service call in this class goes through this property.
        /// </summary>
        private ITrabajadorService TrabajadorService { get; set; }

        /// <summary>
        /// The enum-backed dictionaries map each enum value to its translated text and are
        /// recomputed on each read. Every GetTranslatedValues call in this class passes false.
        /// </summary>
        public Dictionary<TipoRegimenGeneral, string> TiposRegimenGeneral
        {
            get { return EnumExtensions.GetTranslatedValues<TipoRegimenGeneral>(false); }
        }

        public Dictionary<TipoSexo, string> TiposSexo
        {
            get { return EnumExtensions.GetTranslatedValues<TipoSexo>(false); }
        }

        public Dictionary<TipoEstadoCivil, string> TiposEstadoCivil
        {
            get { return EnumExtensions.GetTranslatedValues<TipoEstadoCivil>(false); }
        }

        /// <summary>
        /// Plain cached list with no lazy getter. It stays null until LoadTiposDocumento or a
        /// caller assigns it.
        /// </summary>
        private IList<TipoDocumentoNifDto> tiposDocumentoNif;

        public IList<TipoDocumentoNifDto> TiposDocumentoNif
        {
            get { return tiposDocumentoNif; }
            set
            {
                tiposDocumentoNif = value;
                this.NotifyOfPropertyChange(() => TiposDocumentoNif);
            }
        }

        /// <summary>
        /// Loaded without a null guard, so each LoadContratos call replaces this list and raises a
        /// change.
        /// </summary>
        private IList<ContratoConTiposDto> contratos;

        public IList<ContratoConTiposDto> Contratos
        {
            get { return contratos; }
            set
            {
                contratos = value;
                this.NotifyOfPropertyChange(() => Contratos);
            }
        }

        private IList<AgenciaINEMDto> agenciasINEM;

        public IList<AgenciaINEMDto> AgenciasINEM
        {
            get { return agenciasINEM; }
            set
            {
                agenciasINEM = value;
                this.NotifyOfPropertyChange(() => AgenciasINEM);
            }
        }

        /// <summary>
        /// Lazy list. The first read with a service present calls GetRegimen synchronously on the
        /// reading thread and wraps the result in an ObservableCollection.
        /// </summary>
        private IList<RegimenDto> regimenes;

        public IList<RegimenDto> Regimenes
        {
            get
            {
                // No change notification is raised for a value filled here; the binding that
                // caused the read gets the list as the return value.
                if (regimenes == null
                && TrabajadorService != null)
                {
                    regimenes = new ObservableCollection<RegimenDto>(TrabajadorService.GetRegimen());
                }

                return regimenes;
            }

            // Assigning replaces the cached list, including with null, which makes the next read
            // with a service present fetch again.
            set
            {
                regimenes = value;
                this.NotifyOfPropertyChange(() => Regimenes);
            }
        }

        private IList<TipoCausaBajaCendarDto> codigosCENDAR;

        public IList<TipoCausaBajaCendarDto> CodigosCENDAR
        {
            get
            {
                if (codigosCENDAR == null
                    && TrabajadorService != null)
                {
                    // The lazy fill sorts by Codigo, whereas LoadCodigosCendar and the fallback in
                    // TiposCausaBajaCendar keep the order the service returns.
                    codigosCENDAR = new ObservableCollection<TipoCausaBajaCendarDto>(TrabajadorService.GetTipoCausaBajaCendar().OrderBy(x => x.Codigo));
                }

                return codigosCENDAR;
            }

            set
            {
                codigosCENDAR = value;
                this.NotifyOfPropertyChange(() => CodigosCENDAR);
            }
        }

        /// <summary>
        /// Builds a code-to-label map from CodigosCENDAR on each read. For example, an entry with
        /// Codigo 12 and Descripcion "Baja" becomes key 12 with text "12 Baja".
        /// </summary>
        public Dictionary<int, string> TiposCausaBajaCendar
        {
            get
            {
                Dictionary<int, string> returnValue = new Dictionary<int, string>();

                // Reading CodigosCENDAR already loads it when a service is set, so this branch is
                // reached only while that getter still yields null.
                if (CodigosCENDAR == null)
                {
                    CodigosCENDAR = new ObservableCollection<TipoCausaBajaCendarDto>(TrabajadorService.GetTipoCausaBajaCendar());
                }

                foreach (TipoCausaBajaCendarDto codigo in CodigosCENDAR)
                {
                    // Dictionary.Add throws ArgumentException when two entries share a Codigo, so
                    // codes must be unique for this property to be readable.
                    returnValue.Add(codigo.Codigo, codigo.Codigo.ToString() + " " + codigo.Descripcion);
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Holds the full, unfiltered list from the service. The getter never hands out this
        /// instance, only null or a sorted copy.
        /// </summary>
        private IList<TipoCausaBajaCertEmpresaDto> causasBajaCertEmpresa;

        public IList<TipoCausaBajaCertEmpresaDto> CausasBajaCertEmpresa
        {
            // Each non-null read returns a new List sorted by Codigo, so changes made to a
            // returned list are not kept in the field.
            get
            {
                // Null is passed through unchanged so that LoadCausaBajaCertEmpres and
                // LoadCausaBajaCertEmpresNoAsync can tell the list has not been loaded yet.
                if (causasBajaCertEmpresa == null)
                {
                    return causasBajaCertEmpresa;
                }
                else
                {
                    // Filtering happens on read rather than on load, which is why the Regimen
                    // setter raises a change for this property.
                    if (Regimen.HasValue
                        && Regimen.Value == RegimenEnum.Agrario)
                    {
                        // Codes in this list are dropped only while Regimen is Agrario. For
                        // example, with codes 21, 22 and 30 loaded, an Agrario read returns 21 and
                        // 30, and any other regime returns all three.
                        IList<int> codigosNoAgrario = new List<int>() {22, 23, 27, 28, 29, 34, 35};
                        return causasBajaCertEmpresa.Where(x => !codigosNoAgrario.Contains(x.Codigo)).OrderBy(x => x.Codigo).ToList();
                    }
                }

                return causasBajaCertEmpresa.OrderBy(x => x.Codigo).ToList();
            }

            // Assigning null makes the load methods fetch again on their next call.
            set
            {
                causasBajaCertEmpresa = value;
                this.NotifyOfPropertyChange(() => CausasBajaCertEmpresa);
            }
        }


        public Dictionary<TipoDiaPresencia, string> TiposDiaPresencia
        {
            get { return EnumExtensions.GetTranslatedValues<TipoDiaPresencia>(false); }
        }

        private IList<GrupoTarifaDto> tarifas;

        public IList<GrupoTarifaDto> Tarifas
        {
            get { return tarifas; }
            set
            {
                tarifas = value;
                this.NotifyOfPropertyChange(() => Tarifas);
            }
        }

        /// <summary>
        /// Same lazy pattern as Regimenes: a synchronous fetch on first read with a service
        /// present, and no notification for that fill.
        /// </summary>
        private IList<OcupacionDto> ocupaciones;

        public IList<OcupacionDto> Ocupaciones
        {
            get
            {
                if (ocupaciones == null
                    && TrabajadorService != null)
                {
                    ocupaciones = new ObservableCollection<OcupacionDto>(TrabajadorService.GetOcupaciones());
                }

                return ocupaciones;
            }

            set
            {
                ocupaciones = value;
                this.NotifyOfPropertyChange(() => Ocupaciones);
            }
        }

        /// <summary>
        /// Entries are ordered by each key's GetOrder() and then copied into a new dictionary. The
        /// list therefore follows that order rather than the order EnumExtensions returns.
        /// </summary>
        public Dictionary<TipoSituacionDesempleoContratacion, string> TiposSituacionDesempleoContratacion
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<TipoSituacionDesempleoContratacion>(false).OrderBy(x => x.Key.GetOrder()).ToDictionary(x => x.Key, x => x.Value);
            }
        }

        /// <summary>
        /// Uses the value-attribute variant of EnumExtensions with both flags true, as do
        /// ColectivosTrabajador, TiposEmbarcacion and IncapacitadosReadmitidos.
        /// </summary>
        public Dictionary<T52Enum, string> TiposRelacionLaboral
        {
            get { return EnumExtensions.GetTrasnlatedValuesWithValueAtributte<T52Enum>(true, true); }
        }

        private IList<TipoRelacionLaboralCaracterEspecialDto> tiposRelacionLaboralCaracterEspecial;

        public IList<TipoRelacionLaboralCaracterEspecialDto> TiposRelacionLaboralCaracterEspecial
        {
            get
            {
                if (tiposRelacionLaboralCaracterEspecial == null
                    && TrabajadorService != null)
                {
                    // The lazy fill orders codes with the CustomSort comparer applied to Codigo.
                    // LoadTiposRelacionLaboralCaracterEspecial applies the same comparer to
                    // Codigo.Safe() instead.
                    tiposRelacionLaboralCaracterEspecial = new ObservableCollection<TipoRelacionLaboralCaracterEspecialDto>(TrabajadorService.GetTipoRelacionLaboralCaracterEspecial().OrderBy(x => x.Codigo, new CustomSort()).ToList());
                }

                return tiposRelacionLaboralCaracterEspecial;
            }

            set
            {
                tiposRelacionLaboralCaracterEspecial = value;
                this.NotifyOfPropertyChange(() => TiposRelacionLaboralCaracterEspecial);
            }
        }

        public Dictionary<TipoCausaContratoSustitucion, string> TiposCausaContratoSustitucion
        {
            get { return EnumExtensions.GetTranslatedValues<TipoCausaContratoSustitucion>(false); }
        }

        public Dictionary<T61Enum, string> ColectivosTrabajador
        {
            get { return EnumExtensions.GetTrasnlatedValuesWithValueAtributte<T61Enum>(true, true); }
        }

        private IList<TiposituacionExclusionSocialDto> tiposSituacionExclusionSocial;

        /// <summary>
        /// Lazy list like Regimenes. The lists for mujer reincorporada, cambio de puesto,
        /// excedente, reducción de jornada and subcontratación below follow the same
        /// fill-on-first-read pattern.
        /// </summary>
        public IList<TiposituacionExclusionSocialDto> TiposSituacionExclusionSocial
        {
            get
            {
                if (tiposSituacionExclusionSocial == null
                    && TrabajadorService != null)
                {
                    tiposSituacionExclusionSocial = new ObservableCollection<TiposituacionExclusionSocialDto>(TrabajadorService.GetTiposituacionExclusionSocial());
                }

                return tiposSituacionExclusionSocial;
            }

            set
            {
                tiposSituacionExclusionSocial = value;
                this.NotifyOfPropertyChange(() => TiposSituacionExclusionSocial);
            }
        }

        private IList<TipoMujerReincorporadaDto> tiposMujerReincorporada;

        public IList<TipoMujerReincorporadaDto> TiposMujerReincorporada
        {
            get
            {
                if (tiposMujerReincorporada == null
                    && TrabajadorService != null)
                {
                    tiposMujerReincorporada = tiposMujerReincorporada = new ObservableCollection<TipoMujerReincorporadaDto>(TrabajadorService.GetTipoMujerReincorporada());
                }

                return tiposMujerReincorporada;
            }

            set
            {
                tiposMujerReincorporada = value;
                this.NotifyOfPropertyChange(() => TiposMujerReincorporada);
            }
        }


        private IList<TipoCausaCambioPuestoTrabajoDto> tiposCausaCambioPuestoTrabajo;

        public IList<TipoCausaCambioPuestoTrabajoDto> TiposCausaCambioPuestoTrabajo
        {
            get
            {
                if (tiposCausaCambioPuestoTrabajo == null
                    && TrabajadorService != null)
                {
                    tiposCausaCambioPuestoTrabajo = new ObservableCollection<TipoCausaCambioPuestoTrabajoDto>(TrabajadorService.GetTipoCausaCambioPuestoTrabajo());
                }

                return tiposCausaCambioPuestoTrabajo;
            }

            set
            {
                tiposCausaCambioPuestoTrabajo = value;
                this.NotifyOfPropertyChange(() => TiposCausaCambioPuestoTrabajo);
            }
        }

        public Dictionary<TipoNivelFormativo, string> TiposNivelFormativo
        {
            get { return EnumExtensions.GetTranslatedValues<TipoNivelFormativo>(false); }
        }

        private IList<TipoTrabajadorExcedenteSectorIndustrialDto> tiposTrabajadorExcedenteSectorIndustrial;

        public IList<TipoTrabajadorExcedenteSectorIndustrialDto> TiposTrabajadorExcedenteSectorIndustrial
        {
            get
            {
                if (tiposTrabajadorExcedenteSectorIndustrial == null
                    && TrabajadorService != null)
                {
                    tiposTrabajadorExcedenteSectorIndustrial = new ObservableCollection<TipoTrabajadorExcedenteSectorIndustrialDto>(TrabajadorService.GetTipoTrabajadorExcedenteSectorIndustrial());
                }

                return tiposTrabajadorExcedenteSectorIndustrial;
            }

            set
            {
                tiposTrabajadorExcedenteSectorIndustrial = value;
                this.NotifyOfPropertyChange(() => TiposTrabajadorExcedenteSectorIndustrial);
            }
        }

        private IList<TipoRelacionParentescoEmpresarioDto> tiposRelacionParentescoEmpresario;

        /// <summary>
        /// Not lazy: stays null until LoadTiposRelacionParentescoEmpresario or a caller assigns it.
        /// </summary>
        public IList<TipoRelacionParentescoEmpresarioDto> TiposRelacionParentescoEmpresario
        {
            get { return tiposRelacionParentescoEmpresario; }
            set
            {
                tiposRelacionParentescoEmpresario = value;
                this.NotifyOfPropertyChange(() => TiposRelacionParentescoEmpresario);
            }
        }

        private IList<TipoReduccionJornadaDto> tiposReduccionJornada;

        public IList<TipoReduccionJornadaDto> TiposReduccionJornada
        {
            get
            {
                if (tiposReduccionJornada == null
                    && TrabajadorService != null)
                {
                    tiposReduccionJornada = new ObservableCollection<TipoReduccionJornadaDto>(TrabajadorService.GetTipoReduccionJornada());
                }

                return tiposReduccionJornada;
            }

            set
            {
                tiposReduccionJornada = value;
                this.NotifyOfPropertyChange(() => TiposReduccionJornada);
            }
        }

        private IList<TipoContrato540Dto> tiposContrato540;

        /// <summary>
        /// Not lazy: filled only by LoadTiposContrato540 or an outside assignment.
        /// </summary>
        public IList<TipoContrato540Dto> TiposContrato540
        {
            get { return tiposContrato540; }
            set
            {
                tiposContrato540 = value;
                this.NotifyOfPropertyChange(() => TiposContrato540);
            }
        }

        private IList<TipoSubcontratacionDto> tiposSubcontratacion;

        public IList<TipoSubcontratacionDto> TiposSubcontratacion
        {
            get
            {
                if (tiposSubcontratacion == null
                    && TrabajadorService != null)
                {
                    tiposSubcontratacion = new ObservableCollection<TipoSubcontratacionDto>(TrabajadorService.GetTipoSubcontratacion());
                }

                return tiposSubcontratacion;
            }

            set
            {
                tiposSubcontratacion = value;
                this.NotifyOfPropertyChange(() => TiposSubcontratacion);
            }
        }

        /// <summary>
        /// Typed as ObservableCollection rather than IList, so anything assigned must already be
        /// one. LoadTiposCotizacionTrabajador wraps the service result for that reason.
        /// </summary>
        private ObservableCollection<TipoCotizacionTrabajadorDto> tiposCotizacionTrabajador;

        public ObservableCollection<TipoCotizacionTrabajadorDto> TiposCotizacionTrabajador
        {
            get { return tiposCotizacionTrabajador; }
            set
            {
                tiposCotizacionTrabajador = value;
                this.NotifyOfPropertyChange(() => TiposCotizacionTrabajador);
            }
        }

        /// <summary>
        /// Not lazy, like the excluded-from-unemployment list below. Both stay null until their
        /// Load method assigns them.
        /// </summary>
        private IList<TipoTrabajadoresExtrangerosContingentesDto> tiposTrabajadoresExtrangerosContingentes;

        public IList<TipoTrabajadoresExtrangerosContingentesDto> TiposTrabajadoresExtrangerosContingentes
        {
            get { return tiposTrabajadoresExtrangerosContingentes; }
            set
            {
                tiposTrabajadoresExtrangerosContingentes = value;
                this.NotifyOfPropertyChange(() => TiposTrabajadoresExtrangerosContingentes);
            }
        }

        private IList<TipoTrabajadoresExcluidosCotizacionDesempleoDto> tiposTrabajadoresExcluidosCotizacionDesempleo;

        public IList<TipoTrabajadoresExcluidosCotizacionDesempleoDto> TiposTrabajadoresExcluidosCotizacionDesempleo
        {
            get { return tiposTrabajadoresExcluidosCotizacionDesempleo; }
            set
            {
                tiposTrabajadoresExcluidosCotizacionDesempleo = value;
                this.NotifyOfPropertyChange(() => TiposTrabajadoresExcluidosCotizacionDesempleo);
            }
        }

        public Dictionary<MetodoPagoEnum, string> FormasPago
        {
            get { return EnumExtensions.GetTranslatedValues<MetodoPagoEnum>(false); }
        }


        public Dictionary<TipoContratoIndicadoresCalculo, string> TiposContrato
        {
            get { return EnumExtensions.GetTranslatedValues<TipoContratoIndicadoresCalculo>(false); }
        }

        public Dictionary<HijoTrabajadorAutonomo, string> HijosTrabajadorAutonomo
        {
            get { return EnumExtensions.GetTranslatedValues<HijoTrabajadorAutonomo>(false); }
        }

        public Dictionary<TipoBeneficiarioSistemaNacionalGarantiaJuvenil, string> TiposBeneficiarioSistemaNacionalGarantiaJuvenil
        {
            get { return EnumExtensions.GetTranslatedValues<TipoBeneficiarioSistemaNacionalGarantiaJuvenil>(false); }
        }

        public Dictionary<TipoMovimientoAfiliacionEnum, string> TiposMovimientoAfiliacion
        {
            get { return EnumExtensions.GetTranslatedValues<TipoMovimientoAfiliacionEnum>(false); }
        }

        private IList<BonificacionDto> bonificaciones;

        public IList<BonificacionDto> Bonificaciones
        {
            get { return bonificaciones; }
            set
            {
                // Equals on two list references compares identity unless the list type overrides
                // Equals. Reassigning the same instance raises nothing, while a different list
                // holding the same items still notifies.
                if (Equals(value, bonificaciones))
                {
                    return;
                }
                bonificaciones = value;
                this.NotifyOfPropertyChange(() => Bonificaciones);
            }
        }

        private IList<ClavePercepcionIrpfDto> clavesPercepcionIrpf;

        public IList<ClavePercepcionIrpfDto> ClavesPercepcionIrpf
        {
            get { return clavesPercepcionIrpf; }
            set
            {
                // Same early return as Bonificaciones, so assigning the current instance again
                // raises no change.
                if (Equals(value, clavesPercepcionIrpf))
                {
                    return;
                }

                clavesPercepcionIrpf = value;
                this.NotifyOfPropertyChange(() => ClavesPercepcionIrpf);
            }
        }


        private IList<SubClavePercepcionIrpfDto> subClavesPercepcionIrpf;

        public IList<SubClavePercepcionIrpfDto> SubClavesPercepcionIrpf
        {
            get { return subClavesPercepcionIrpf; }
            set
            {
                // Same early return as the other IRPF list.
                if (Equals(value, subClavesPercepcionIrpf))
                {
                    return;
                }
                subClavesPercepcionIrpf = value;
                this.NotifyOfPropertyChange(() => SubClavesPercepcionIrpf);
            }
        }


        /// <summary>
        /// Filled either by the setter or directly by InternalLoadFormulas, which writes this field
        /// without raising a change itself.
        /// </summary>
        private IList<FormulaDto> formulas;

        public IList<FormulaDto> Formulas
        {
            get { return formulas; }
            set
            {
                // != on an interface type compares references, so only assigning a different
                // instance notifies.
                if (formulas != value)
                {
                    formulas = value;
                    this.NotifyOfPropertyChange(() => Formulas);
                }
            }
        }

        public Dictionary<T81Enum, string> TiposEmbarcacion
        {
            get { return EnumExtensions.GetTrasnlatedValuesWithValueAtributte<T81Enum>(true, true); }
        }        

        public Dictionary<T101Enum, string> IncapacitadosReadmitidos
        {
            get { return EnumExtensions.GetTrasnlatedValuesWithValueAtributte<T101Enum>(true, true); }
        }

        #region Métodos de Carga
        /// <summary>
        /// Returns without waiting for the fetch. TiposDocumentoNif is assigned later on a pool
        /// thread, and its setter announces the arrival. The service result is stored as returned,
        /// not wrapped in an ObservableCollection.
        /// </summary>
        public async void LoadTiposDocumento()
        {
            if (TiposDocumentoNif == null)
            {
                Task.Run(() => TiposDocumentoNif = TrabajadorService.GetTiposDocumentoNif());
            }
        }

        /// <summary>
        /// No null guard, so every call fetches all contracts again, sorts them by Codigo and
        /// replaces Contratos. The returned Task completes without waiting for that fetch.
        /// </summary>
        public async Task LoadContratos()
        {
            Task.Run<IList<ContratoConTiposDto>>(() => Contratos = new ObservableCollection<ContratoConTiposDto>(TrabajadorService.GetContratosConTipos().OrderBy(x => x.Codigo).ToList()));
        }

        /// <summary>
        /// Same as the parameterless overload, except that regimen is passed to
        /// GetContratosConTipos. The result still replaces Contratos as a whole.
        /// </summary>
        public async Task LoadContratos(RegimenDto regimen)
        {
            Task.Run<IList<ContratoConTiposDto>>(() => Contratos = new ObservableCollection<ContratoConTiposDto>(TrabajadorService.GetContratosConTipos(regimen).OrderBy(x => x.Codigo).ToList()));
        }

        /// <summary>
        /// The guard reads the lazy getter, which already fetches synchronously when a service is
        /// set. The Task.Run branch therefore starts only when that getter still returns null. The
        /// same holds for every loader here whose property has a lazy getter.
        /// </summary>
        public async Task LoadTiposSituacionExclusionSocial()
        {
            if (TiposSituacionExclusionSocial == null)
            {
                Task.Run<IList<TiposituacionExclusionSocialDto>>(() => TiposSituacionExclusionSocial = new ObservableCollection<TiposituacionExclusionSocialDto>(TrabajadorService.GetTiposituacionExclusionSocial()));
            }
        }

        /// <summary>
        /// Guarded through the lazy getter like LoadTiposSituacionExclusionSocial; any background
        /// result is assigned through the property so that its setter notifies.
        /// </summary>
        public async Task LoadTiposMujerReincorporada()
        {
            if (TiposMujerReincorporada == null)
            {
                Task.Run<IList<TipoMujerReincorporadaDto>>(() => this.TiposMujerReincorporada = tiposMujerReincorporada = new ObservableCollection<TipoMujerReincorporadaDto>(TrabajadorService.GetTipoMujerReincorporada()));
            }
        }

        /// <summary>
        /// Same guard-and-background pattern. A result that arrives on the pool thread is announced
        /// by the setter.
        /// </summary>
        public async Task LoadTiposCausaCambioPuestoTrabajo()
        {
            if (TiposCausaCambioPuestoTrabajo == null)
            {
                Task.Run<IList<TipoCausaCambioPuestoTrabajoDto>>(() => TiposCausaCambioPuestoTrabajo = new ObservableCollection<TipoCausaCambioPuestoTrabajoDto>(TrabajadorService.GetTipoCausaCambioPuestoTrabajo()));
            }
        }


        public async Task LoadTiposTrabajadorExcedenteSectorIndustrial()
        {
            if (TiposTrabajadorExcedenteSectorIndustrial == null)
            {
                Task.Run<IList<TipoTrabajadorExcedenteSectorIndustrialDto>>(() => TiposTrabajadorExcedenteSectorIndustrial = new ObservableCollection<TipoTrabajadorExcedenteSectorIndustrialDto>(TrabajadorService.GetTipoTrabajadorExcedenteSectorIndustrial()));
            }
        }

        /// <summary>
        /// TiposRelacionParentescoEmpresario has no lazy getter, so the guard here is a plain null
        /// test. The fetch then runs on a pool thread, and the setter notifies once the list is
        /// assigned.
        /// </summary>
        public async Task LoadTiposRelacionParentescoEmpresario()
        {
            if (TiposRelacionParentescoEmpresario == null)
            {
                Task.Run<IList<TipoRelacionParentescoEmpresarioDto>>(() => TiposRelacionParentescoEmpresario = new ObservableCollection<TipoRelacionParentescoEmpresarioDto>(TrabajadorService.GetTipoRelacionParentescoEmpresario()));
            }
        }

        public async Task LoadTiposReduccionJornada()
        {
            if (TiposReduccionJornada == null)
            {
                Task.Run<IList<TipoReduccionJornadaDto>>(() => TiposReduccionJornada = new ObservableCollection<TipoReduccionJornadaDto>(TrabajadorService.GetTipoReduccionJornada()));
            }
        }

        /// <summary>
        /// Plain null guard, as TiposContrato540 has no lazy getter. Calls after the first
        /// successful load do nothing.
        /// </summary>
        public async Task LoadTiposContrato540()
        {
            if (TiposContrato540 == null)
            {
                Task.Run<IList<TipoContrato540Dto>>(() => TiposContrato540 = new ObservableCollection<TipoContrato540Dto>(TrabajadorService.GetTipoContrato540()));
            }
        }

        /// <summary>
        /// Plain null guard on a property without a lazy getter. The service result is wrapped in
        /// an ObservableCollection before assignment.
        /// </summary>
        public async Task LoadAgenciasINEM()
        {
            if (AgenciasINEM == null)
            {
                Task.Run<IList<AgenciaINEMDto>>(() => AgenciasINEM = new ObservableCollection<AgenciaINEMDto>(TrabajadorService.GetAgenciaINEM()));
            }
        }

        /// <summary>
        /// The lazy Regimenes getter normally fills the list during the guard itself, so this
        /// method mainly matters when no list could be produced there.
        /// </summary>
        public async Task LoadRegimenes()
        {
            if (Regimenes == null)
            {
                Task.Run<IList<RegimenDto>>(() => Regimenes = new ObservableCollection<RegimenDto>(TrabajadorService.GetRegimen()));
            }
        }

        public async Task LoadTiposSubcontratacion()
        {
            if (TiposSubcontratacion == null)
            {
                Task.Run<IList<TipoSubcontratacionDto>>(() => TiposSubcontratacion = new ObservableCollection<TipoSubcontratacionDto>(TrabajadorService.GetTipoSubcontratacion()));
            }
        }

        /// <summary>
        /// Wraps the result in an ObservableCollection because the property type requires one.
        /// </summary>
        public async Task LoadTiposCotizacionTrabajador()
        {
            if (TiposCotizacionTrabajador == null)
            {
                Task.Run<ObservableCollection<TipoCotizacionTrabajadorDto>>(() => TiposCotizacionTrabajador = new ObservableCollection<TipoCotizacionTrabajadorDto>(TrabajadorService.GetTipoCotizacionTrabajador()));
            }
        }

        /// <summary>
        /// Plain null guard. Only the first load reaches the service, and later calls keep the
        /// existing list.
        /// </summary>
        public async Task LoadTiposTrabajadoresExtrangerosContingentes()
        {
            if (TiposTrabajadoresExtrangerosContingentes == null)
            {
                Task.Run<IList<TipoTrabajadoresExtrangerosContingentesDto>>(() => TiposTrabajadoresExtrangerosContingentes = new ObservableCollection<TipoTrabajadoresExtrangerosContingentesDto>(TrabajadorService.GetTipoTrabajadoresExtrangerosContingentes()));
            }
        }

        /// <summary>
        /// Plain null guard on the excluded-from-unemployment list, which is assigned through its
        /// setter so that bindings refresh.
        /// </summary>
        public async Task LoadTiposTrabajadoresExcluidoCotizacionDesempleo()
        {
            if (TiposTrabajadoresExcluidosCotizacionDesempleo == null)
            {
                Task.Run<IList<TipoTrabajadoresExcluidosCotizacionDesempleoDto>>(() => TiposTrabajadoresExcluidosCotizacionDesempleo = new ObservableCollection<TipoTrabajadoresExcluidosCotizacionDesempleoDto>(TrabajadorService.GetTipoTrabajadoresExcluidosCotizacionDesempleo()));
            }
        }

        public async Task LoadOcupaciones()
        {
            if (Ocupaciones == null)
            {
                Task.Run<IList<OcupacionDto>>(() => Ocupaciones = new ObservableCollection<OcupacionDto>(TrabajadorService.GetOcupaciones()));
            }
        }

        /// <summary>
        /// The guard goes through CodigosCENDAR's lazy getter. A background result keeps the
        /// service order, unlike the sorted lazy fill.
        /// </summary>
        public async Task LoadCodigosCendar()
        {
            if (CodigosCENDAR == null)
            {
                Task.Run<IList<TipoCausaBajaCendarDto>>(() => CodigosCENDAR = new ObservableCollection<TipoCausaBajaCendarDto>(TrabajadorService.GetTipoCausaBajaCendar()));
            }
        }

        /// <summary>
        /// Reading CausasBajaCertEmpresa builds a sorted copy when the list is loaded, but only
        /// whether it is null matters here. The load itself runs LoadCausaBajaCertEmpresNoAsync on
        /// a pool thread, which checks again.
        /// </summary>
        public async Task LoadCausaBajaCertEmpres()
        {
            if (CausasBajaCertEmpresa == null)
            {
                Task.Run(() =>
                {
                    LoadCausaBajaCertEmpresNoAsync();
                });
            }
        }

 
        /// <summary>
        /// Synchronous form for callers that need the list before they continue. The setter's
        /// notification makes bound views read it again, and the getter then applies the Agrario
        /// filter from Regimen.
        /// </summary>
        public void LoadCausaBajaCertEmpresNoAsync()
        {
            if (CausasBajaCertEmpresa == null)
            {
                CausasBajaCertEmpresa = new ObservableCollection<TipoCausaBajaCertEmpresaDto>(TrabajadorService.GetCausasBajaCertEmpresa());
            }
        }

        public async Task LoadTiposRelacionLaboralCaracterEspecial()
        {
            if (TiposRelacionLaboralCaracterEspecial == null)
            {
                // Orders with CustomSort over Codigo.Safe() and materializes with ToList before
                // wrapping the result in an ObservableCollection.
                Task.Run<IList<TipoRelacionLaboralCaracterEspecialDto>>(() => TiposRelacionLaboralCaracterEspecial = new ObservableCollection<TipoRelacionLaboralCaracterEspecialDto>(TrabajadorService.GetTipoRelacionLaboralCaracterEspecial().OrderBy(x => x.Codigo.Safe(), new CustomSort()).ToList()));
            }
        }

        /// <summary>
        /// Once ClavesPercepcionIrpf is set, a later call with a different trabajadorNoResidente
        /// keeps the old list. It must be set to null before loading for the other flag. The
        /// service result is stored as returned.
        /// </summary>
        public async Task LoadClavesPercepcionIrpf(bool trabajadorNoResidente)
        {
            if (ClavesPercepcionIrpf == null)
            {
                Task.Run<IList<ClavePercepcionIrpfDto>>(() => ClavesPercepcionIrpf = TrabajadorService.GetClavesPercepcionIrpf(trabajadorNoResidente));
            }
        }

        /// <summary>
        /// Likewise tied to the first clave that loads successfully. Switching to another clave
        /// needs SubClavesPercepcionIrpf cleared first.
        /// </summary>
        public async Task LoadSubClavesPercepcionIrpf(ClavePercepcionIrpfDto clave)
        {
            if (SubClavesPercepcionIrpf == null)
            {
                Task.Run<IList<SubClavePercepcionIrpfDto>>(() => SubClavesPercepcionIrpf = TrabajadorService.GetSubClavesPercepcionIrpf(clave));
            }
        }

     
        /// <summary>
        /// Tests the field rather than the property and hands the running task to a WatchTaskAsync.
        /// OnLoadTaskFormulasCompleted is attached to the watcher's OnTaskCompleted event so that
        /// the change is announced after the fetch.
        /// </summary>
        public void LoadFormulas()
        {
            if (formulas == null)
            {
                new WatchTaskAsync<object>(InternalLoadFormulas()).OnTaskCompleted +=
                    OnLoadTaskFormulasCompleted;
            }
        }

        /// <summary>
        /// Runs GetFormulas on a pool thread and stores the result straight into the field,
        /// bypassing the setter. It then returns the list as object to fit
        /// WatchTaskAsync&lt;object&gt;.
        /// </summary>
        private async Task<object> InternalLoadFormulas()
        {
            return await Task.Run<IList<FormulaDto>>(() => formulas = TrabajadorService.GetFormulas());
        }


        /// <summary>
        /// Raises the change for Formulas that the direct field write skipped. Without it, bindings
        /// would keep showing the earlier null.
        /// </summary>
        private void OnLoadTaskFormulasCompleted(object source, EventArgs e)
        {
            this.NotifyOfPropertyChange(() => Formulas);
        }
        #endregion     
    }
}
