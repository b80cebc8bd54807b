/*
 * Holds the affiliation data of a worker's contract as a bindable object: every value sits in a
 * private field behind a property whose setter compares the new value with the stored one through
 * Equals and, only when they differ, stores it and raises a change notification for that property
 * through the base class. No property is derived from another, and no setter touches a second
 * field, so related values such as the reduction flag, its type, coefficient and start date are
 * kept consistent only by whoever sets them. The one rule enforced here lives in
 * ValidateDatosAfiliacion, which checks the substitute worker's NAF against a contract passed in
 * by the caller. No setter calls it, so it must be run again after the contract or the NAF
 * changes.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Datos de afiliación del contrato de un trabajador que se comunican a la Seguridad Social:
    /// colectivos, reducción de jornada, sustitución, tipo de cotización, régimen y registro del
    /// contrato.
    /// </summary>
    [MapFrom(typeof(DatosAfiliacion))]
    public class DatosAfiliacionDto : BaseDto
    {
        /// <summary>
        /// Backing fields for the properties below. Nullable enums, dates and numbers hold null
        /// while no value has been given, but the bool and decimal fields start at false and 0, so
        /// an unset flag or percentage cannot be told apart from an explicit false or zero.
        /// </summary>
        private TipoRegimenGeneral? tipoRegimenGeneral;
        private TipoSituacionDesempleoContratacion? situacionDesempleoContratacion;
        /// <summary>
        /// Typed with T52Enum as it stands; like the other nullable enum fields it is only stored
        /// and notified, never read elsewhere in this class.
        /// </summary>
        private T52Enum? tipoRelacionLaboral;
        /// <summary>
        /// Fields typed with other DTO classes start as null, and their setters compare through
        /// that class's Equals, which is reference identity unless the class overrides it.
        /// </summary>
        private TipoRelacionLaboralCaracterEspecialDto situacionDesempleoContratacionCaracterEspecial;
        private TipoNivelFormativo? nivelFormativo;
        private TipoCausaContratoSustitucion? causaContratoSustitucion;
        /// <summary>
        /// Read by ValidateDatosAfiliacion, where null and empty both count as missing, while a
        /// string holding only spaces counts as present.
        /// </summary>
        private string nAFTrabajadorSustituido;
        private T61Enum? colectivoTrabajador;
        private bool mujerSubrepresentada;
        private T101Enum? incapacitadoReadmitido;
        private bool primerTrabajadorAutonomo;
        private bool perceptorRentaActivaInsercion;
        private bool contratoDeRelevo;
        private bool subrogacionParcial;
        private bool trabajadorSubvencionadoEnSuContratacion;
        private bool trabajadoraContratadaenlos24mesesPosterioresAlumbramiento;
        private TipoBeneficiarioSistemaNacionalGarantiaJuvenil? beneficiarioSistemaNacionalGarantiaJuvenil;
        private DateTime? fechaResolucion;
        private bool reduccionJornada;
        private TipoReduccionJornadaDto tipoReduccionJornada;
        /// <summary>
        /// Nullable whole number with no range check here, so negative values or values above 100
        /// are stored and notified like any other.
        /// </summary>
        private int? coeficienteTiempoParcialInicial;
        private DateTime? fechaInicioReduccionJornada;
        private TipoTrabajadoresExcluidosCotizacionDesempleoDto trabajadorExcluidoCotizacionDesempleo;
        private TipoContrato540Dto contrato540;
        private TiposituacionExclusionSocialDto trabajadorEnSituacionExclusionsocial;
        private TipoMujerReincorporadaDto mujerReincorporada;
        private TipoCausaCambioPuestoTrabajoDto causaCambioPuestoTrabajo;
        private TipoTrabajadorExcedenteSectorIndustrialDto trabajadorExcedenteSectorIndustrial;
        private TipoRelacionParentescoEmpresarioDto relacionParentescoEmpresario;
        private string nSSPersonaFisicaVinculada;
        /// <summary>
        /// Non-nullable, so 0 is both the default and an explicit zero; no bounds are enforced.
        /// </summary>
        private decimal porcentajeMinusvaliaTrabajador;
        private bool representanteSindical;
        private AgenciaINEMDto oficinaEmpleo;
        /// <summary>
        /// Free text; ValidateDatosAfiliacion never reads it and checks a contract passed in
        /// separately instead.
        /// </summary>
        private string claveContratacion;
        private DateTime? fechaInicio;
        private string numeroRegistroContrato;
        private DateTime? fechaRegistroContrato;
        private string numeroRegistroLlamamiento;
        private DateTime? fechaRegistroLlamamiento;
        private TipoSubcontratacionDto tipoSubcontratacionCesion;
        private RegimenDto regimenSS;
        private string codigoCuentaCotizacion;
        private bool sistemaEspecialAgrario;
        private bool trabajadorAmparoProgramasFomentoEmpleoAgrario;
        private TipoCotizacionTrabajadorDto tipoDeCotizacionTrabajador;
        private bool trabajadoresExtranjerosObligacionRetorno;
        private TipoTrabajadoresExtrangerosContingentesDto trabajadoresExtranjerosContingentes;
        private string nombreObra;
        private string direccionObra;
        private bool menor30OMayor30YDiscapacitadoHijoDeAutonomo;
        private T81Enum? tipoEmbarcacion;
        private string matricula;
        private CategoriaProfesionalArtistaDto categoriaProfesionalArtista;
        private string expedienteCASIA;
        private bool indicativoPlanTransformacionRecuperacionResiliencia;

        /// <summary>
        /// Contratos de sustitución, que piden el NAF del trabajador sustituido.
        /// </summary>
        private static readonly int[] ContratosSustitucion = { 410, 418, 510, 518 };

        /// <summary>
        /// All properties follow one pattern: the getter returns the field unchanged, and the
        /// setter is a no-op when the value is equal, so bindings can write the same value
        /// repeatedly without raising change notifications.
        /// </summary>
        public TipoRegimenGeneral? TipoRegimenGeneral
        {
            get { return this.tipoRegimenGeneral; }
            set
            {
                // Object.Equals(object, object) is true when both are null or when the stored
                // value's Equals matches, so null to null is ignored, null to a value notifies,
                // and a value back to null also notifies.
                if (Equals(value, this.tipoRegimenGeneral)) return;
                this.tipoRegimenGeneral = value;
                // The lambda names the property for the notification, so the notified name follows
                // the property if it is renamed; the notification only fires after the field
                // already holds the new value, so handlers read the new value.
                this.NotifyOfPropertyChange(() => this.TipoRegimenGeneral);
            }
        }

        public TipoSituacionDesempleoContratacion? SituacionDesempleoContratacion
        {
            get { return this.situacionDesempleoContratacion; }
            set
            {
                if (Equals(value, this.situacionDesempleoContratacion)) return;
                this.situacionDesempleoContratacion = value;
                this.NotifyOfPropertyChange(() => this.SituacionDesempleoContratacion);
            }
        }

        /// <summary>
        /// Carries a T52Enum value as it stands, with no check against the contract type or any
        /// other field.
        /// </summary>
        public T52Enum? TipoRelacionLaboral
        {
            get { return this.tipoRelacionLaboral; }
            set
            {
                if (Equals(value, this.tipoRelacionLaboral)) return;
                this.tipoRelacionLaboral = value;
                this.NotifyOfPropertyChange(() => this.TipoRelacionLaboral);
            }
        }

        /// <summary>
        /// Despite sharing a prefix with SituacionDesempleoContratacion, this property stores a
        /// separate DTO and is not kept in step with that enum.
        /// </summary>
        public TipoRelacionLaboralCaracterEspecialDto SituacionDesempleoContratacionCaracterEspecial
        {
            get { return this.situacionDesempleoContratacionCaracterEspecial; }
            set
            {
                if (Equals(value, this.situacionDesempleoContratacionCaracterEspecial)) return;
                this.situacionDesempleoContratacionCaracterEspecial = value;
                this.NotifyOfPropertyChange(() => this.SituacionDesempleoContratacionCaracterEspecial);
            }
        }

        public TipoNivelFormativo? NivelFormativo
        {
            get { return this.nivelFormativo; }
            set
            {
                if (Equals(value, this.nivelFormativo)) return;
                this.nivelFormativo = value;
                this.NotifyOfPropertyChange(() => this.NivelFormativo);
            }
        }

        /// <summary>
        /// Stored independently of the contract code; ValidateDatosAfiliacion does not require a
        /// cause for substitution contracts, only the NAF.
        /// </summary>
        public TipoCausaContratoSustitucion? CausaContratoSustitucion
        {
            get { return this.causaContratoSustitucion; }
            set
            {
                if (Equals(value, this.causaContratoSustitucion)) return;
                this.causaContratoSustitucion = value;
                this.NotifyOfPropertyChange(() => this.CausaContratoSustitucion);
            }
        }

        /// <summary>
        /// Required when the contract code is one of ContratosSustitucion. Setting it does not add
        /// or clear the validation error: after a NAF is typed for contract 410, the earlier error
        /// remains until ValidateDatosAfiliacion is called again.
        /// </summary>
        public string NAFTrabajadorSustituido
        {
            get { return this.nAFTrabajadorSustituido; }
            set
            {
                // String comparison is ordinal and by value, so changing only letter case
                // notifies; switching between null and empty also notifies, even though validation
                // treats both as missing.
                if (Equals(value, this.nAFTrabajadorSustituido)) return;
                this.nAFTrabajadorSustituido = value;
                this.NotifyOfPropertyChange(() => this.NAFTrabajadorSustituido);
            }
        }

        /// <summary>
        /// Holds a T61Enum value as it stands; none of the bool collective flags that follow are
        /// derived from it or checked against it.
        /// </summary>
        public T61Enum? ColectivoTrabajador
        {
            get { return this.colectivoTrabajador; }
            set
            {
                if (Equals(value, this.colectivoTrabajador)) return;
                this.colectivoTrabajador = value;
                this.NotifyOfPropertyChange(() => this.ColectivoTrabajador);
            }
        }

        /// <summary>
        /// The bool flags from here on are independent: any number of them may be true at once, and
        /// nothing here makes them exclusive.
        /// </summary>
        public bool MujerSubrepresentada
        {
            get { return this.mujerSubrepresentada; }
            set
            {
                if (Equals(value, this.mujerSubrepresentada)) return;
                this.mujerSubrepresentada = value;
                this.NotifyOfPropertyChange(() => this.MujerSubrepresentada);
            }
        }

        /// <summary>
        /// Holds a T101Enum value as it stands, stored and notified like the other nullable enums.
        /// </summary>
        public T101Enum? IncapacitadoReadmitido
        {
            get { return this.incapacitadoReadmitido; }
            set
            {
                if (Equals(value, this.incapacitadoReadmitido)) return;
                this.incapacitadoReadmitido = value;
                this.NotifyOfPropertyChange(() => this.IncapacitadoReadmitido);
            }
        }

        public bool PrimerTrabajadorAutonomo
        {
            get { return this.primerTrabajadorAutonomo; }
            set
            {
                if (Equals(value, this.primerTrabajadorAutonomo)) return;
                this.primerTrabajadorAutonomo = value;
                this.NotifyOfPropertyChange(() => this.PrimerTrabajadorAutonomo);
            }
        }

        public bool PerceptorRentaActivaInsercion
        {
            get { return this.perceptorRentaActivaInsercion; }
            set
            {
                if (Equals(value, this.perceptorRentaActivaInsercion)) return;
                this.perceptorRentaActivaInsercion = value;
                this.NotifyOfPropertyChange(() => this.PerceptorRentaActivaInsercion);
            }
        }

        public bool ContratoDeRelevo
        {
            get { return this.contratoDeRelevo; }
            set
            {
                if (Equals(value, this.contratoDeRelevo)) return;
                this.contratoDeRelevo = value;
                this.NotifyOfPropertyChange(() => this.ContratoDeRelevo);
            }
        }

        public bool SubrogacionParcial
        {
            get { return this.subrogacionParcial; }
            set
            {
                if (Equals(value, this.subrogacionParcial)) return;
                this.subrogacionParcial = value;
                this.NotifyOfPropertyChange(() => this.SubrogacionParcial);
            }
        }

        public bool TrabajadorSubvencionadoEnSuContratacion
        {
            get { return this.trabajadorSubvencionadoEnSuContratacion; }
            set
            {
                if (Equals(value, this.trabajadorSubvencionadoEnSuContratacion)) return;
                this.trabajadorSubvencionadoEnSuContratacion = value;
                this.NotifyOfPropertyChange(() => this.TrabajadorSubvencionadoEnSuContratacion);
            }
        }

        public bool TrabajadoraContratadaenlos24mesesPosterioresAlumbramiento
        {
            get { return this.trabajadoraContratadaenlos24mesesPosterioresAlumbramiento; }
            set
            {
                if (Equals(value, this.trabajadoraContratadaenlos24mesesPosterioresAlumbramiento)) return;
                this.trabajadoraContratadaenlos24mesesPosterioresAlumbramiento = value;
                this.NotifyOfPropertyChange(() => this.TrabajadoraContratadaenlos24mesesPosterioresAlumbramiento);
            }
        }

        /// <summary>
        /// Nullable enum, so null is kept apart from every defined member and from the enum's zero
        /// value.
        /// </summary>
        public TipoBeneficiarioSistemaNacionalGarantiaJuvenil? BeneficiarioSistemaNacionalGarantiaJuvenil
        {
            get { return this.beneficiarioSistemaNacionalGarantiaJuvenil; }
            set
            {
                if (Equals(value, this.beneficiarioSistemaNacionalGarantiaJuvenil)) return;
                this.beneficiarioSistemaNacionalGarantiaJuvenil = value;
                this.NotifyOfPropertyChange(() => this.BeneficiarioSistemaNacionalGarantiaJuvenil);
            }
        }

        /// <summary>
        /// Not tied to any flag here; it is kept even if the related values are cleared.
        /// </summary>
        public DateTime? FechaResolucion
        {
            get { return this.fechaResolucion; }
            set
            {
                if (Equals(value, this.fechaResolucion)) return;
                this.fechaResolucion = value;
                this.NotifyOfPropertyChange(() => this.FechaResolucion);
            }
        }

        /// <summary>
        /// Independent of TipoReduccionJornada, CoeficienteTiempoParcialInicial and
        /// FechaInicioReduccionJornada: turning it off clears none of them, so earlier values
        /// remain unless the caller resets them.
        /// </summary>
        public bool ReduccionJornada
        {
            get { return this.reduccionJornada; }
            set
            {
                if (Equals(value, this.reduccionJornada)) return;
                this.reduccionJornada = value;
                this.NotifyOfPropertyChange(() => this.ReduccionJornada);
            }
        }

        /// <summary>
        /// Reference-typed DTO, so replacing it with a different instance that has the same content
        /// notifies unless that type overrides Equals.
        /// </summary>
        public TipoReduccionJornadaDto TipoReduccionJornada
        {
            get { return this.tipoReduccionJornada; }
            set
            {
                if (Equals(value, this.tipoReduccionJornada)) return;
                this.tipoReduccionJornada = value;
                this.NotifyOfPropertyChange(() => this.TipoReduccionJornada);
            }
        }

        /// <summary>
        /// Boxed int comparison is by value, so writing 50 over 50 is ignored while 50 over null
        /// notifies.
        /// </summary>
        public int? CoeficienteTiempoParcialInicial
        {
            get { return this.coeficienteTiempoParcialInicial; }
            set
            {
                if (Equals(value, this.coeficienteTiempoParcialInicial)) return;
                this.coeficienteTiempoParcialInicial = value;
                this.NotifyOfPropertyChange(() => this.CoeficienteTiempoParcialInicial);
            }
        }

        /// <summary>
        /// Not validated against FechaInicio; a reduction start date before the contract start is
        /// stored as given.
        /// </summary>
        public DateTime? FechaInicioReduccionJornada
        {
            get { return this.fechaInicioReduccionJornada; }
            set
            {
                if (Equals(value, this.fechaInicioReduccionJornada)) return;
                this.fechaInicioReduccionJornada = value;
                this.NotifyOfPropertyChange(() => this.FechaInicioReduccionJornada);
            }
        }

        public TipoTrabajadoresExcluidosCotizacionDesempleoDto TrabajadorExcluidoCotizacionDesempleo
        {
            get { return this.trabajadorExcluidoCotizacionDesempleo; }
            set
            {
                if (Equals(value, this.trabajadorExcluidoCotizacionDesempleo)) return;
                this.trabajadorExcluidoCotizacionDesempleo = value;
                this.NotifyOfPropertyChange(() => this.TrabajadorExcluidoCotizacionDesempleo);
            }
        }

        /// <summary>
        /// Stored as given; nothing in this class links it to the contract code that
        /// ValidateDatosAfiliacion receives.
        /// </summary>
        public TipoContrato540Dto Contrato540
        {
            get { return this.contrato540; }
            set
            {
                if (Equals(value, this.contrato540)) return;
                this.contrato540 = value;
                this.NotifyOfPropertyChange(() => this.Contrato540);
            }
        }

        public TiposituacionExclusionSocialDto TrabajadorEnSituacionExclusionsocial
        {
            get { return this.trabajadorEnSituacionExclusionsocial; }
            set
            {
                if (Equals(value, this.trabajadorEnSituacionExclusionsocial)) return;
                this.trabajadorEnSituacionExclusionsocial = value;
                this.NotifyOfPropertyChange(() => this.TrabajadorEnSituacionExclusionsocial);
            }
        }

        public TipoMujerReincorporadaDto MujerReincorporada
        {
            get { return this.mujerReincorporada; }
            set
            {
                if (Equals(value, this.mujerReincorporada)) return;
                this.mujerReincorporada = value;
                this.NotifyOfPropertyChange(() => this.MujerReincorporada);
            }
        }

        public TipoCausaCambioPuestoTrabajoDto CausaCambioPuestoTrabajo
        {
            get { return this.causaCambioPuestoTrabajo; }
            set
            {
                if (Equals(value, this.causaCambioPuestoTrabajo)) return;
                this.causaCambioPuestoTrabajo = value;
                this.NotifyOfPropertyChange(() => this.CausaCambioPuestoTrabajo);
            }
        }

        public TipoTrabajadorExcedenteSectorIndustrialDto TrabajadorExcedenteSectorIndustrial
        {
            get { return this.trabajadorExcedenteSectorIndustrial; }
            set
            {
                if (Equals(value, this.trabajadorExcedenteSectorIndustrial)) return;
                this.trabajadorExcedenteSectorIndustrial = value;
                this.NotifyOfPropertyChange(() => this.TrabajadorExcedenteSectorIndustrial);
            }
        }

        public TipoRelacionParentescoEmpresarioDto RelacionParentescoEmpresario
        {
            get { return this.relacionParentescoEmpresario; }
            set
            {
                if (Equals(value, this.relacionParentescoEmpresario)) return;
                this.relacionParentescoEmpresario = value;
                this.NotifyOfPropertyChange(() => this.RelacionParentescoEmpresario);
            }
        }

        /// <summary>
        /// Free text with no format check; only the substitute's NAF has a presence rule in this
        /// class.
        /// </summary>
        public string NSSPersonaFisicaVinculada
        {
            get { return this.nSSPersonaFisicaVinculada; }
            set
            {
                if (Equals(value, this.nSSPersonaFisicaVinculada)) return;
                this.nSSPersonaFisicaVinculada = value;
                this.NotifyOfPropertyChange(() => this.NSSPersonaFisicaVinculada);
            }
        }

        /// <summary>
        /// Decimal Equals compares numeric value, so 33 and 33.0 count as equal and writing one
        /// over the other raises no notification.
        /// </summary>
        public decimal PorcentajeMinusvaliaTrabajador
        {
            get { return this.porcentajeMinusvaliaTrabajador; }
            set
            {
                if (Equals(value, this.porcentajeMinusvaliaTrabajador)) return;
                this.porcentajeMinusvaliaTrabajador = value;
                this.NotifyOfPropertyChange(() => this.PorcentajeMinusvaliaTrabajador);
            }
        }

        public bool RepresentanteSindical
        {
            get { return this.representanteSindical; }
            set
            {
                if (Equals(value, this.representanteSindical)) return;
                this.representanteSindical = value;
                this.NotifyOfPropertyChange(() => this.RepresentanteSindical);
            }
        }

        /// <summary>
        /// Reference to an office DTO; null means none has been chosen, and equality depends on
        /// that DTO's Equals.
        /// </summary>
        public AgenciaINEMDto OficinaEmpleo
        {
            get { return this.oficinaEmpleo; }
            set
            {
                if (Equals(value, this.oficinaEmpleo)) return;
                this.oficinaEmpleo = value;
                this.NotifyOfPropertyChange(() => this.OficinaEmpleo);
            }
        }

        /// <summary>
        /// Stored as text and not compared with the contract passed to ValidateDatosAfiliacion, so
        /// the two can disagree without any error.
        /// </summary>
        public string ClaveContratacion
        {
            get { return this.claveContratacion; }
            set
            {
                if (Equals(value, this.claveContratacion)) return;
                this.claveContratacion = value;
                this.NotifyOfPropertyChange(() => this.ClaveContratacion);
            }
        }

        /// <summary>
        /// Start date kept separately from the contract registration and call-up dates; no ordering
        /// between these dates is enforced.
        /// </summary>
        public DateTime? FechaInicio
        {
            get { return this.fechaInicio; }
            set
            {
                if (Equals(value, this.fechaInicio)) return;
                this.fechaInicio = value;
                this.NotifyOfPropertyChange(() => this.FechaInicio);
            }
        }

        /// <summary>
        /// Registration number and date are independent properties, so one may be filled while the
        /// other stays null.
        /// </summary>
        public string NumeroRegistroContrato
        {
            get { return this.numeroRegistroContrato; }
            set
            {
                if (Equals(value, this.numeroRegistroContrato)) return;
                this.numeroRegistroContrato = value;
                this.NotifyOfPropertyChange(() => this.NumeroRegistroContrato);
            }
        }

        public DateTime? FechaRegistroContrato
        {
            get { return this.fechaRegistroContrato; }
            set
            {
                if (Equals(value, this.fechaRegistroContrato)) return;
                this.fechaRegistroContrato = value;
                this.NotifyOfPropertyChange(() => this.FechaRegistroContrato);
            }
        }

        /// <summary>
        /// Call-up registration pair, handled the same way as the contract registration pair above
        /// it.
        /// </summary>
        public string NumeroRegistroLlamamiento
        {
            get { return this.numeroRegistroLlamamiento; }
            set
            {
                if (Equals(value, this.numeroRegistroLlamamiento)) return;
                this.numeroRegistroLlamamiento = value;
                this.NotifyOfPropertyChange(() => this.NumeroRegistroLlamamiento);
            }
        }

        public DateTime? FechaRegistroLlamamiento
        {
            get { return this.fechaRegistroLlamamiento; }
            set
            {
                if (Equals(value, this.fechaRegistroLlamamiento)) return;
                this.fechaRegistroLlamamiento = value;
                this.NotifyOfPropertyChange(() => this.FechaRegistroLlamamiento);
            }
        }

        public TipoSubcontratacionDto TipoSubcontratacionCesion
        {
            get { return this.tipoSubcontratacionCesion; }
            set
            {
                if (Equals(value, this.tipoSubcontratacionCesion)) return;
                this.tipoSubcontratacionCesion = value;
                this.NotifyOfPropertyChange(() => this.TipoSubcontratacionCesion);
            }
        }

        /// <summary>
        /// The regime DTO and SistemaEspecialAgrario are set separately; choosing a regime does not
        /// change the agrarian flag or the contribution account code.
        /// </summary>
        public RegimenDto RegimenSS
        {
            get { return this.regimenSS; }
            set
            {
                if (Equals(value, this.regimenSS)) return;
                this.regimenSS = value;
                this.NotifyOfPropertyChange(() => this.RegimenSS);
            }
        }

        /// <summary>
        /// Stored as given with no format or length check.
        /// </summary>
        public string CodigoCuentaCotizacion
        {
            get { return this.codigoCuentaCotizacion; }
            set
            {
                if (Equals(value, this.codigoCuentaCotizacion)) return;
                this.codigoCuentaCotizacion = value;
                this.NotifyOfPropertyChange(() => this.CodigoCuentaCotizacion);
            }
        }

        public bool SistemaEspecialAgrario
        {
            get { return this.sistemaEspecialAgrario; }
            set
            {
                if (Equals(value, this.sistemaEspecialAgrario)) return;
                this.sistemaEspecialAgrario = value;
                this.NotifyOfPropertyChange(() => this.SistemaEspecialAgrario);
            }
        }

        public bool TrabajadorAmparoProgramasFomentoEmpleoAgrario
        {
            get { return this.trabajadorAmparoProgramasFomentoEmpleoAgrario; }
            set
            {
                if (Equals(value, this.trabajadorAmparoProgramasFomentoEmpleoAgrario)) return;
                this.trabajadorAmparoProgramasFomentoEmpleoAgrario = value;
                this.NotifyOfPropertyChange(() => this.TrabajadorAmparoProgramasFomentoEmpleoAgrario);
            }
        }

        /// <summary>
        /// Reference-typed like RegimenSS; replacing it notifies only if Equals reports a
        /// difference.
        /// </summary>
        public TipoCotizacionTrabajadorDto TipoDeCotizacionTrabajador
        {
            get { return this.tipoDeCotizacionTrabajador; }
            set
            {
                if (Equals(value, this.tipoDeCotizacionTrabajador)) return;
                this.tipoDeCotizacionTrabajador = value;
                this.NotifyOfPropertyChange(() => this.TipoDeCotizacionTrabajador);
            }
        }

        /// <summary>
        /// The bool flag and TrabajadoresExtranjerosContingentes are separate values; neither one
        /// clears or sets the other.
        /// </summary>
        public bool TrabajadoresExtranjerosObligacionRetorno
        {
            get { return this.trabajadoresExtranjerosObligacionRetorno; }
            set
            {
                if (Equals(value, this.trabajadoresExtranjerosObligacionRetorno)) return;
                this.trabajadoresExtranjerosObligacionRetorno = value;
                this.NotifyOfPropertyChange(() => this.TrabajadoresExtranjerosObligacionRetorno);
            }
        }

        public TipoTrabajadoresExtrangerosContingentesDto TrabajadoresExtranjerosContingentes
        {
            get { return this.trabajadoresExtranjerosContingentes; }
            set
            {
                if (Equals(value, this.trabajadoresExtranjerosContingentes)) return;
                this.trabajadoresExtranjerosContingentes = value;
                this.NotifyOfPropertyChange(() => this.TrabajadoresExtranjerosContingentes);
            }
        }

        /// <summary>
        /// Work name and address are plain strings with no presence rule, so either may stay null.
        /// </summary>
        public string NombreObra
        {
            get { return this.nombreObra; }
            set
            {
                if (Equals(value, this.nombreObra)) return;
                this.nombreObra = value;
                this.NotifyOfPropertyChange(() => this.NombreObra);
            }
        }

        public string DireccionObra
        {
            get { return this.direccionObra; }
            set
            {
                if (Equals(value, this.direccionObra)) return;
                this.direccionObra = value;
                this.NotifyOfPropertyChange(() => this.DireccionObra);
            }
        }

        public bool Menor30OMayor30YDiscapacitadoHijoDeAutonomo
        {
            get { return this.menor30OMayor30YDiscapacitadoHijoDeAutonomo; }
            set
            {
                if (Equals(value, this.menor30OMayor30YDiscapacitadoHijoDeAutonomo)) return;
                this.menor30OMayor30YDiscapacitadoHijoDeAutonomo = value;
                this.NotifyOfPropertyChange(() => this.Menor30OMayor30YDiscapacitadoHijoDeAutonomo);
            }
        }

        /// <summary>
        /// Holds a T81Enum value as it stands; Matricula below is not tied to it, so a registration
        /// can be kept with no vessel type and the reverse.
        /// </summary>
        public T81Enum? TipoEmbarcacion
        {
            get { return this.tipoEmbarcacion; }
            set
            {
                if (Equals(value, this.tipoEmbarcacion)) return;
                this.tipoEmbarcacion = value;
                this.NotifyOfPropertyChange(() => this.TipoEmbarcacion);
            }
        }

        public string Matricula
        {
            get { return this.matricula; }
            set
            {
                if (Equals(value, this.matricula)) return;
                this.matricula = value;
                this.NotifyOfPropertyChange(() => this.Matricula);
            }
        }

        /// <summary>
        /// DTO reference compared through its Equals; null when no category has been chosen.
        /// </summary>
        public CategoriaProfesionalArtistaDto CategoriaProfesionalArtista
        {
            get { return this.categoriaProfesionalArtista; }
            set
            {
                if (Equals(value, this.categoriaProfesionalArtista)) return;
                this.categoriaProfesionalArtista = value;
                this.NotifyOfPropertyChange(() => this.CategoriaProfesionalArtista);
            }
        }

        /// <summary>
        /// Free text stored as given.
        /// </summary>
        public string ExpedienteCASIA
        {
            get { return this.expedienteCASIA; }
            set
            {
                if (Equals(value, this.expedienteCASIA)) return;
                this.expedienteCASIA = value;
                this.NotifyOfPropertyChange(() => this.ExpedienteCASIA);
            }
        }

        /// <summary>
        /// Last plain flag; like the others it takes part only in change notification, not in
        /// validation.
        /// </summary>
        public bool IndicativoPlanTransformacionRecuperacionResiliencia
        {
            get { return this.indicativoPlanTransformacionRecuperacionResiliencia; }
            set
            {
                if (Equals(value, this.indicativoPlanTransformacionRecuperacionResiliencia)) return;
                this.indicativoPlanTransformacionRecuperacionResiliencia = value;
                this.NotifyOfPropertyChange(() => this.IndicativoPlanTransformacionRecuperacionResiliencia);
            }
        }

        /// <summary>
        /// Vuelve a comprobar los datos que dependen del contrato al cambiarlo: en los contratos de
        /// sustitución (410, 418, 510 y 518) el NAF del trabajador sustituido es obligatorio.
        /// </summary>
        public void ValidateDatosAfiliacion(ContratoConTiposDto contrato)
        {
            // Clears the previous result first, so an error from an earlier contract or an empty
            // NAF disappears once the data become valid; without this step the message would stay
            // after the contract switched to a code outside the list.
            RemoveErrors("NAFTrabajadorSustituido");
            // A null contract only clears. Otherwise Codigo must be one of 410, 418, 510 or 518
            // and the NAF null or empty. Example: contract 418 with a null NAF gets the error,
            // while 418 with a NAF filled in, or 401 with a null NAF, ends with none.
            if (contrato != null && ContratosSustitucion.Contains(contrato.Codigo) && string.IsNullOrEmpty(NAFTrabajadorSustituido))
            {
                // The key matches the property's name so the error attaches to
                // NAFTrabajadorSustituido; the second argument is the message text passed with it.
                AddError("NAFTrabajadorSustituido", "NAF del trabajador sustituido");
            }
        }
    }
}
