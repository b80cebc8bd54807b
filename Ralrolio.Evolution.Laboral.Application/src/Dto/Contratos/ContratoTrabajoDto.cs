/*
 * Holds every field of one employment contract as a bindable object: company and representative
 * data, worker data, contract terms, part-time hours and several contract-code flags. Most
 * properties share one pattern. The setter compares the new value with the backing field and, only
 * when they differ, stores it and raises a change notification under the property's own name, so a
 * bound view refreshes. Conditional rules are attributes that name another property of this class
 * by string, many of them booleans computed on each read from CodigoContrato or
 * ModalidadContratoTrabajador. Validation runs ContratoTrabajoValidator and throws on failure,
 * ToValidate adds the clause DTO to the base list, and two helpers at the end normalise the
 * company representative's NIF.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Caliburn.Micro;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Validation;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using ModalidadContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.ModalidadContratoEnum;
using TipoCodigoEtCoTeEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.TipoCodigoEtCoTeEnum;
using TipoColectivoEdadFormacionEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.TipoColectivoEdadFormacionEnum;
using JornadaContratoEnum = Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.JornadaContratoEnum;
using TipoContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.TipoContratoEnum;
using TipoDocumentoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.TipoDocumentoEnum;
using TipoIndicadorDiscapacidadEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.TipoIndicadorDiscapacidadEnum;
using TipoIndicadorDiscontinuidadEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.TipoIndicadorDiscontinuidadEnum;
using TipoNivelFormativo = Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.TipoNivelFormativo;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
    /// <summary>
    /// Inherits NotifyOfPropertyChange, IsNotifying and ToValidate from BaseDto. Only
    /// JornadaTiempoParcial's setter changes another property, through GetHorasMinutosSegunJornada,
    /// which sets MaxJornadaHoras. Every other setter stores its own value and, at most,
    /// re-announces some other property. Fields that depend on each other are therefore kept
    /// consistent by whoever sets them, not by this class.
    /// </summary>
    public class ContratoTrabajoDto : BaseDto
    {
        #region Propiedades

        #region ContratoTrabajoRepresentanteEmpresaViewModel

        /// <summary>
        /// Marked IsRequired, like the company's RazonSocialEmpresa, Ccc and Regimen. The NIF
        /// helpers at the end work on NifRepresentanteEmpresa, not on this value, so CifNif is
        /// stored exactly as assigned.
        /// </summary>
        private string cifNif;
        [IsRequired]   
        public string CifNif
        {
            get { return cifNif; }
            set
            {
                // Every notifying setter in this class starts with this check. Assigning the value
                // the field already holds does nothing, so setting "B1" twice raises one
                // notification, not two. For strings, != compares by content.
                if (cifNif != value)
                {
                    cifNif = value;
                    // The property name is passed as a literal string, so renaming the property
                    // without editing this text leaves bindings waiting for a name that is no
                    // longer raised. The lambda form in ContratoPredoctoral's setter takes the
                    // name from the expression instead.
                    NotifyOfPropertyChange("CifNif");
                }
            }
        }

        private string nombreRepresentanteEmpresa;
        public string NombreRepresentanteEmpresa
        {
            get { return nombreRepresentanteEmpresa; }
            set
            {
                if (nombreRepresentanteEmpresa != value)
                {
                    nombreRepresentanteEmpresa = value;
                    NotifyOfPropertyChange("NombreRepresentanteEmpresa");
                }
            }
        }

        /// <summary>
        /// Also rewritten by the helpers at the end. AutocompleteNifLetterRepresentante writes the
        /// backing field directly, bypassing this setter, and NifCifToUpper goes through this
        /// setter with notifications switched off. In neither case is a change notification raised.
        /// </summary>
        private string nifRepresentanteEmpresa;
        public string NifRepresentanteEmpresa
        {
            get { return nifRepresentanteEmpresa; }
            set
            {
                if (nifRepresentanteEmpresa != value)
                {
                    nifRepresentanteEmpresa = value;
                    NotifyOfPropertyChange("NifRepresentanteEmpresa");
                }
            }
        }

        private string cargoRepresentanteEmpresa;
        public string CargoRepresentanteEmpresa
        {
            get { return cargoRepresentanteEmpresa; }
            set
            {
                if (cargoRepresentanteEmpresa != value)
                {
                    cargoRepresentanteEmpresa = value;
                    NotifyOfPropertyChange("CargoRepresentanteEmpresa");
                }
            }
        }

        private string nombreRepresentanteTrabajador;
        public string NombreRepresentanteTrabajador
        {
            get { return nombreRepresentanteTrabajador; }
            set
            {
                if (nombreRepresentanteTrabajador != value)
                {
                    nombreRepresentanteTrabajador = value;
                    NotifyOfPropertyChange("NombreRepresentanteTrabajador");
                }
            }
        }

        private string nifRepresentanteTrabajador;
        public string NifRepresentanteTrabajador
        {
            get { return nifRepresentanteTrabajador; }
            set
            {
                if (nifRepresentanteTrabajador != value)
                {
                    nifRepresentanteTrabajador = value;
                    NotifyOfPropertyChange("NifRepresentanteTrabajador");
                }
            }
        }

        private string cargoRepresentanteTrabajador;
        public string CargoRepresentanteTrabajador
        {
            get { return cargoRepresentanteTrabajador; }
            set
            {
                if (cargoRepresentanteTrabajador != value)
                {
                    cargoRepresentanteTrabajador = value;
                    NotifyOfPropertyChange("CargoRepresentanteTrabajador");
                }
            }
        }

        /// <summary>
        /// Unlike its neighbours, FirmaEmpresa assigns without comparing and raises no
        /// notification, so a view showing the signature is not told when code replaces it.
        /// </summary>
        private FileDto firmaEmpresa;
        public FileDto FirmaEmpresa
        {
            get { return firmaEmpresa; }
            set { firmaEmpresa = value; }
        }

        #endregion

        #region ContratoTrabajoDatosEmpresaViewModel

        /// <summary>
        /// Required. Together with DomicilioSocialEmpresa, PoblacionEmpresa and CodigoPostalEmpresa
        /// it forms the attributed part of the company address. PaisEmpresa between them carries no
        /// attribute.
        /// </summary>
        private string razonSocialEmpresa;
        [IsRequired]
        public string RazonSocialEmpresa
        {
            get { return razonSocialEmpresa; }
            set
            {
                if (razonSocialEmpresa != value)
                {
                    razonSocialEmpresa = value;
                    NotifyOfPropertyChange("RazonSocialEmpresa");
                }
            }
        }

        private string domicilioSocialEmpresa;
        [IsRequired]
        public string DomicilioSocialEmpresa
        {
            get { return domicilioSocialEmpresa; }
            set
            {
                if (domicilioSocialEmpresa != value)
                {
                    domicilioSocialEmpresa = value;
                    NotifyOfPropertyChange("DomicilioSocialEmpresa");
                }
            }
        }

        /// <summary>
        /// For a class type such as PaisDto, != is reference inequality unless the type overloads
        /// the operator. Assigning a different instance that holds the same country therefore still
        /// stores it and notifies.
        /// </summary>
        private PaisDto paisEmpresa;
        public PaisDto PaisEmpresa
        {
            get { return paisEmpresa; }
            set
            {
                if (paisEmpresa != value)
                {
                    paisEmpresa = value;
                    NotifyOfPropertyChange("PaisEmpresa");
                }
            }
        }

        private PoblacionDto poblacionEmpresa;
        [IsRequired]
        public PoblacionDto PoblacionEmpresa
        {
            get { return poblacionEmpresa; }
            set
            {
                if (poblacionEmpresa != value)
                {
                    poblacionEmpresa = value;
                    NotifyOfPropertyChange("PoblacionEmpresa");
                }
            }
        }

        /// <summary>
        /// Kept as a string, so leading zeros survive, for example "08001". This class makes no
        /// length or digit check.
        /// </summary>
        private string codigoPostalEmpresa;
        [IsRequired]
        public string CodigoPostalEmpresa
        {
            get { return codigoPostalEmpresa; }
            set
            {
                if (codigoPostalEmpresa != value)
                {
                    codigoPostalEmpresa = value;
                    NotifyOfPropertyChange("CodigoPostalEmpresa");
                }
            }
        }

        private string ccc;
        [IsRequired]
        public string Ccc
        {
            get { return ccc; }
            set
            {
                if (ccc != value)
                {
                    ccc = value;
                    NotifyOfPropertyChange("Ccc");
                }
            }
        }

        /// <summary>
        /// CccFormacion, CccDirectivos and the two flags after them are plain properties: no
        /// comparison, no notification and no attribute. Nothing here ties CccDirectivos to
        /// TrabajadorEsDirectivo or CccFormacion to TrabajadorParticipanteProgramaFormacion.
        /// </summary>
        private string cccFormacion;

        public string CccFormacion
        {
            get { return cccFormacion; }
            set { cccFormacion = value; }
        }

        private string cccDirectivos;

        public string CccDirectivos
        {
            get { return cccDirectivos; }
            set { cccDirectivos = value; }
        }

        private bool trabajadorParticipanteProgramaFormacion;

        public bool TrabajadorParticipanteProgramaFormacion
        {
            get { return trabajadorParticipanteProgramaFormacion; }
            set { trabajadorParticipanteProgramaFormacion = value; }
        }

        private bool trabajadorEsDirectivo;

        public bool TrabajadorEsDirectivo
        {
            get { return trabajadorEsDirectivo; }
            set { trabajadorEsDirectivo = value; }
        }

        private RegimenDto regimen;
        [IsRequired]
        public RegimenDto Regimen
        {
            get { return regimen; }
            set
            {
                if (regimen != value)
                {
                    regimen = value;
                    NotifyOfPropertyChange("Regimen");
                }
            }
        }

        private LineaCodigoCNAEDto actividadEconomica;
        [IsRequired]
        public LineaCodigoCNAEDto ActividadEconomica
        {
            get { return actividadEconomica; }
            set
            {
                if (actividadEconomica != value)
                {
                    actividadEconomica = value;
                    NotifyOfPropertyChange("ActividadEconomica");
                }
            }
        }

        private string observaciones;
        public string Observaciones
        {
            get { return observaciones; }
            set
            {
                if (observaciones != value)
                {
                    observaciones = value;
                    NotifyOfPropertyChange("Observaciones");
                }
            }
        }

        #endregion

        #region ContratoTrabajoDatosTrabajadorViewModel

        /// <summary>
        /// Nullable, so a new DTO starts with no document type rather than the enum's first member.
        /// Changing it does not update IsTipoDocumentoDNI, which SegundoApellido's attribute reads,
        /// so the caller must keep the two in step.
        /// </summary>
        private TipoDocumentoEnum? tipoDocumento;
        [IsRequired]
        public TipoDocumentoEnum? TipoDocumento
        {
            get { return tipoDocumento; }
            set
            {
                if (tipoDocumento != value)
                {
                    tipoDocumento = value;
                    NotifyOfPropertyChange("TipoDocumento");
                }
            }
        }

        /// <summary>
        /// The worker's document number. The autocomplete and upper-casing helpers touch only the
        /// representative's NIF, so this value keeps whatever case and letter it was given.
        /// </summary>
        private string dniNif;
        [IsRequired]
        public string DniNif
        {
            get { return dniNif; }
            set
            {
                if (dniNif != value)
                {
                    dniNif = value;
                    NotifyOfPropertyChange("DniNif");
                }
            }
        }

        /// <summary>
        /// Required like DniNif and stored as typed. This class checks no format.
        /// </summary>
        private string naf;
        [IsRequired]
        public string NAF
        {
            get { return naf; }
            set
            {
                if (naf != value)
                {
                    naf = value;
                    NotifyOfPropertyChange("NAF");
                }
            }
        }

        private string nombre;
        [IsRequired]
        public string Nombre
        {
            get { return nombre; }
            set
            {
                if (nombre != value)
                {
                    nombre = value;
                    NotifyOfPropertyChange("Nombre");
                }
            }
        }

        private string primerApellido;
        [IsRequired]
        public string PrimerApellido
        {
            get { return primerApellido; }
            set
            {
                if (primerApellido != value)
                {
                    primerApellido = value;
                    NotifyOfPropertyChange("PrimerApellido");
                }
            }
        }

        /// <summary>
        /// Its attribute names IsTipoDocumentoDNI and the value true, so whether the second surname
        /// is demanded follows that stored flag, not TipoDocumento directly.
        /// </summary>
        private string segundoApellido;
        [RequiredIfPropertyEqualsTo("IsTipoDocumentoDNI", true)]
        public string SegundoApellido
        {
            get { return segundoApellido; }
            set
            {
                if (segundoApellido != value)
                {
                    segundoApellido = value;
                    NotifyOfPropertyChange("SegundoApellido");
                }
            }
        }

        /// <summary>
        /// A stored flag, not computed from TipoDocumento. It changes only when assigned and raises
        /// no notification, so a view showing SegundoApellido's requirement is not told when it
        /// flips.
        /// </summary>
        private bool isTipoDocumentoDNI;
        public bool IsTipoDocumentoDNI
        {
            get { return isTipoDocumentoDNI; }
            set { isTipoDocumentoDNI = value; }
        }

        private TipoSexo? sexo;
        [IsRequired]
        public TipoSexo? Sexo
        {
            get { return sexo; }
            set
            {
                if (sexo != value)
                {
                    sexo = value;
                    NotifyOfPropertyChange("Sexo");
                }
            }
        }

        /// <summary>
        /// Nullable, so "not entered" is distinct from DateTime.MinValue. This class checks no age
        /// range and derives no flag from the date.
        /// </summary>
        private DateTime? fechaNacimiento;
        [IsRequired]
        public DateTime? FechaNacimiento
        {
            get { return fechaNacimiento; }
            set
            {
                if (fechaNacimiento != value)
                {
                    fechaNacimiento = value;
                    NotifyOfPropertyChange("FechaNacimiento");
                }
            }
        }

        private PaisDto nacionalidad;
        [IsRequired]
        public PaisDto Nacionalidad
        {
            get { return nacionalidad; }
            set
            {
                if (nacionalidad != value)
                {
                    nacionalidad = value;
                    NotifyOfPropertyChange("Nacionalidad");
                }
            }
        }

        /// <summary>
        /// PaisResidencia and PoblacionResidencia are required independently. Choosing a country
        /// here does not clear or filter the town.
        /// </summary>
        private PaisDto paisResidencia;
        [IsRequired]
        public PaisDto PaisResidencia
        {
            get { return paisResidencia; }
            set
            {
                if (paisResidencia != value)
                {
                    paisResidencia = value;
                    NotifyOfPropertyChange("PaisResidencia");
                }
            }
        }

        private PoblacionDto poblacionResidencia;
        [IsRequired]
        public PoblacionDto PoblacionResidencia
        {
            get { return poblacionResidencia; }
            set
            {
                if (poblacionResidencia != value)
                {
                    poblacionResidencia = value;
                    NotifyOfPropertyChange("PoblacionResidencia");
                }
            }
        }

        /// <summary>
        /// The contribution-reduction fields come in sets per name suffix: none, Ley42013,
        /// Ley32014o82014 and Ley12015. Each is an independent nullable enum or decimal, and
        /// setting one neither clears nor changes another.
        /// </summary>
        private TipoColectivoReduccionCuotasEnum? colectivoReduccionCuotas;
        public TipoColectivoReduccionCuotasEnum? ColectivoReduccionCuotas
        {
            get { return colectivoReduccionCuotas; }
            set
            {
                if (colectivoReduccionCuotas != value)
                {
                    colectivoReduccionCuotas = value;
                    NotifyOfPropertyChange("ColectivoReduccionCuotas");
                }
            }
        }

        private TipoPorcentajeReduccionCuotasEnum? tipoPorcentajeReduccionCuotas;
        public TipoPorcentajeReduccionCuotasEnum? TipoPorcentajeReduccionCuotas
        {
            get { return tipoPorcentajeReduccionCuotas; }
            set
            {
                if (tipoPorcentajeReduccionCuotas != value)
                {
                    tipoPorcentajeReduccionCuotas = value;
                    NotifyOfPropertyChange("TipoPorcentajeReduccionCuotas");
                }
            }
        }

        /// <summary>
        /// A plain decimal with no range attribute, so negative values or values above 100 are
        /// stored as given. The default 0 cannot be told apart from an entered 0.
        /// </summary>
        private decimal porcentajeReduccionCuotas;
        public decimal PorcentajeReduccionCuotas
        {
            get { return porcentajeReduccionCuotas; }
            set
            {
                if (porcentajeReduccionCuotas != value)
                {
                    porcentajeReduccionCuotas = value;
                    NotifyOfPropertyChange("PorcentajeReduccionCuotas");
                }
            }
        }

        private TipoColectivoReduccionCuotasEnum? colectivoReduccionCuotasLey42013;
        public TipoColectivoReduccionCuotasEnum? ColectivoReduccionCuotasLey42013
        {
            get { return colectivoReduccionCuotasLey42013; }
            set
            {
                if (colectivoReduccionCuotasLey42013 != value)
                {
                    colectivoReduccionCuotasLey42013 = value;
                    NotifyOfPropertyChange("ColectivoReduccionCuotasLey42013");
                }
            }
        }

        private TipoFormacionEnum? tipoFormacion;
        public TipoFormacionEnum? TipoFormacion
        {
            get { return tipoFormacion; }
            set
            {
                if (tipoFormacion != value)
                {
                    tipoFormacion = value;
                    NotifyOfPropertyChange("TipoFormacion");
                }
            }
        }

        private TipoPorcentajeReduccionCuotasEnum? tipoPorcentajeReduccionCuotas42013;
        public TipoPorcentajeReduccionCuotasEnum? TipoPorcentajeReduccionCuotas42013
        {
            get { return tipoPorcentajeReduccionCuotas42013; }
            set
            {
                if (tipoPorcentajeReduccionCuotas42013 != value)
                {
                    tipoPorcentajeReduccionCuotas42013 = value;
                    NotifyOfPropertyChange("TipoPorcentajeReduccionCuotas42013");
                }
            }
        }

        private decimal porcentajeReduccionCuotas42013;
        public decimal PorcentajeReduccionCuotas42013
        {
            get { return porcentajeReduccionCuotas42013; }
            set
            {
                if (porcentajeReduccionCuotas42013 != value)
                {
                    porcentajeReduccionCuotas42013 = value;
                    NotifyOfPropertyChange("PorcentajeReduccionCuotas42013");
                }
            }
        }

        /// <summary>
        /// CompatibilizaEmpleoConFormacion, PrimerContratoMenor30 and GarantiaJuvenil are stored
        /// flags. None is derived from FechaNacimiento or any other field here, so
        /// PrimerContratoMenor30 stays false until it is assigned.
        /// </summary>
        private bool compatibilizaEmpleoConFormacion;
        public bool CompatibilizaEmpleoConFormacion
        {
            get { return compatibilizaEmpleoConFormacion; }
            set
            {
                if (compatibilizaEmpleoConFormacion != value)
                {
                    compatibilizaEmpleoConFormacion = value;
                    NotifyOfPropertyChange("CompatibilizaEmpleoConFormacion");
                }
            }
        }

        private bool primerContratoMenor30;
        public bool PrimerContratoMenor30
        {
            get { return primerContratoMenor30; }
            set
            {
                if (primerContratoMenor30 != value)
                {
                    primerContratoMenor30 = value;
                    NotifyOfPropertyChange("PrimerContratoMenor30");
                }
            }
        }

        private TipoColectivoReduccionCuotasEnum? colectivoReduccionCuotasLey32014o82014;
        public TipoColectivoReduccionCuotasEnum? ColectivoReduccionCuotasLey32014o82014
        {
            get { return colectivoReduccionCuotasLey32014o82014; }
            set
            {
                if (colectivoReduccionCuotasLey32014o82014 != value)
                {
                    colectivoReduccionCuotasLey32014o82014 = value;
                    NotifyOfPropertyChange("ColectivoReduccionCuotasLey32014o82014");
                }
            }
        }

        private bool garantiaJuvenil;
        public bool GarantiaJuvenil
        {
            get { return garantiaJuvenil; }
            set
            {
                if (garantiaJuvenil != value)
                {
                    garantiaJuvenil = value;
                    NotifyOfPropertyChange("GarantiaJuvenil");
                }
            }
        }

        private TipoColectivoReduccionCuotasEnum? colectivoReduccionCuotasLey12015;
        public TipoColectivoReduccionCuotasEnum? ColectivoReduccionCuotasLey12015
        {
            get { return colectivoReduccionCuotasLey12015; }
            set
            {
                if (colectivoReduccionCuotasLey12015 != value)
                {
                    colectivoReduccionCuotasLey12015 = value;
                    NotifyOfPropertyChange("ColectivoReduccionCuotasLey12015");
                }
            }
        }

        /// <summary>
        /// The backing field is named clausulas, but notification uses the property name
        /// ClausulasContrato, which is what bindings listen for. A non-null value is also appended
        /// to the list that ToValidate returns.
        /// </summary>
        private ClausulasContratoDto clausulas;
        public ClausulasContratoDto ClausulasContrato
        {
            get { return clausulas; }
            set
            {
                if (clausulas != value)
                {
                    clausulas = value;
                    NotifyOfPropertyChange("ClausulasContrato");
                }
            }
        }

        /// <summary>
        /// Neither contract date is attributed, and this class relates neither one to the other or
        /// to the four FechaInicioPeriodo and FechaFinPeriodo pairs further down.
        /// </summary>
        private DateTime? fechaInicioContrato;
        public DateTime? FechaInicioContrato
        {
            get { return fechaInicioContrato; }
            set
            {
                if (fechaInicioContrato != value)
                {
                    fechaInicioContrato = value;
                    NotifyOfPropertyChange("FechaInicioContrato");
                }
            }
        }

        private DateTime? fechaFinContrato;
        public DateTime? FechaFinContrato
        {
            get { return fechaFinContrato; }
            set
            {
                if (fechaFinContrato != value)
                {
                    fechaFinContrato = value;
                    NotifyOfPropertyChange("FechaFinContrato");
                }
            }
        }

        /// <summary>
        /// Required. Its type comes through the alias at the top from the Trabajadores entities,
        /// not from Enums.Contratos like most enums here.
        /// </summary>
        private TipoNivelFormativo? nivelFormativo;
        [IsRequired]
        public TipoNivelFormativo? NivelFormativo
        {
            get { return nivelFormativo; }
            set
            {
                if (nivelFormativo != value)
                {
                    nivelFormativo = value;
                    NotifyOfPropertyChange("NivelFormativo");
                }
            }
        }

        /// <summary>
        /// Computed on every read by matching CodigoContrato against nine fixed codes; for example
        /// 139 gives true and 130 gives false. It has no backing field, and CodigoContrato's setter
        /// does not announce it, so a bound view sees a new result only when it re-reads.
        /// </summary>
        public bool IsContratoTransformacion
        {
            get
            {
                return CodigoContrato == 109 ||
                       CodigoContrato == 139 ||
                       CodigoContrato == 189 ||
                       CodigoContrato == 209 ||
                       CodigoContrato == 239 ||
                       CodigoContrato == 289 ||
                       CodigoContrato == 309 ||
                       CodigoContrato == 339 ||
                       CodigoContrato == 389;

            }
        }

        /// <summary>
        /// Both indicators are nullable, so "not stated" differs from every enum member. No
        /// attribute requires either one.
        /// </summary>
        private TipoIndicadorDiscapacidadEnum? indicadorDiscapacidad;
        public TipoIndicadorDiscapacidadEnum? IndicadorDiscapacidad
        {
            get { return indicadorDiscapacidad; }
            set
            {
                if (indicadorDiscapacidad != value)
                {
                    indicadorDiscapacidad = value;
                    NotifyOfPropertyChange("IndicadorDiscapacidad");
                }
            }
        }

        private TipoIndicadorDiscontinuidadEnum? indicadorDiscontinuidad;
        public TipoIndicadorDiscontinuidadEnum? IndicadorDiscontinuidad
        {
            get { return indicadorDiscontinuidad; }
            set
            {
                if (indicadorDiscontinuidad != value)
                {
                    indicadorDiscontinuidad = value;
                    NotifyOfPropertyChange("IndicadorDiscontinuidad");
                }
            }
        }

        /// <summary>
        /// Required. Like the other DTO-typed fields, the setter's check compares references unless
        /// CodigoCNODto overloads !=.
        /// </summary>
        private CodigoCNODto codigoCNO;
        [IsRequired]
        public CodigoCNODto CodigoCNO
        {
            get { return codigoCNO; }
            set
            {
                if (codigoCNO != value)
                {
                    codigoCNO = value;
                    NotifyOfPropertyChange("CodigoCNO");
                }
            }
        }

        /// <summary>
        /// Its attribute names IsContratoInsercion and true, so the program code is linked to the
        /// two contract codes that flag accepts.
        /// </summary>
        private TipoCodigoProgramaEmpleoEnum? codigoProgramaEmpleo;
        [RequiredIfPropertyEqualsTo("IsContratoInsercion", true)]
        public TipoCodigoProgramaEmpleoEnum? CodigoProgramaEmpleo
        {
            get { return codigoProgramaEmpleo; }
            set
            {
                if (codigoProgramaEmpleo != value)
                {
                    codigoProgramaEmpleo = value;
                    NotifyOfPropertyChange("CodigoProgramaEmpleo");
                }
            }
        }

        /// <summary>
        /// True only for codes 403 and 503: CodigoContrato 403 gives true, 402 gives false. It is
        /// recomputed on each read and never notified.
        /// </summary>
        public bool IsContratoInsercion
        {
            get
            {
                return CodigoContrato == 403 ||
                      CodigoContrato == 503;

            }
        }

        /// <summary>
        /// Required. Setting it changes what IsNacionalidadCentroTrabajoEspania returns, and with
        /// it PoblacionCentroTrabajo's condition, but only this property's own name is notified.
        /// </summary>
        private PaisDto nacionalidadCentroTrabajo;
        [IsRequired]
        public PaisDto NacionalidadCentroTrabajo
        {
            get { return nacionalidadCentroTrabajo; }
            set
            {
                if (nacionalidadCentroTrabajo != value)
                {
                    nacionalidadCentroTrabajo = value;
                    NotifyOfPropertyChange("NacionalidadCentroTrabajo");
                }
            }
        }

        /// <summary>
        /// Its attribute names IsNacionalidadCentroTrabajoEspania and true, so the town of the work
        /// centre is linked to the work centre's country, not to the worker's or the company's.
        /// </summary>
        private PoblacionDto poblacionCentroTrabajo;
        [RequiredIfPropertyEqualsTo("IsNacionalidadCentroTrabajoEspania", true)]
        public PoblacionDto PoblacionCentroTrabajo
        {
            get { return poblacionCentroTrabajo; }
            set
            {
                if (poblacionCentroTrabajo != value)
                {
                    poblacionCentroTrabajo = value;
                    NotifyOfPropertyChange("PoblacionCentroTrabajo");
                }
            }
        }

        /// <summary>
        /// Null NacionalidadCentroTrabajo gives false, so "no country chosen" reads as "not that
        /// country". A PaisDto with Codigo 724 gives true, and any other code gives false.
        /// </summary>
        public bool IsNacionalidadCentroTrabajoEspania
        {
            get
            {
                //724 ESPAÑA

                return (NacionalidadCentroTrabajo != null && NacionalidadCentroTrabajo.Codigo == 724);
            }
        }

        private TipoOtrasLegislacionesEnum? otrasLegislaciones;
        public TipoOtrasLegislacionesEnum? OtrasLegislaciones
        {
            get { return otrasLegislaciones; }
            set
            {
                if (otrasLegislaciones != value)
                {
                    otrasLegislaciones = value;
                    NotifyOfPropertyChange("OtrasLegislaciones");
                }
            }
        }

        private string identificadorOfertaEmpleo;
        public string IdentificadorOfertaEmpleo
        {
            get { return identificadorOfertaEmpleo; }
            set
            {
                if (identificadorOfertaEmpleo != value)
                {
                    identificadorOfertaEmpleo = value;
                    NotifyOfPropertyChange("IdentificadorOfertaEmpleo");
                }
            }
        }

        /// <summary>
        /// The identifier contains ñ, and the notification string repeats it exactly. Both must
        /// change together, or bindings stop receiving updates.
        /// </summary>
        private string datosCampaña;
        public string DatosCampaña
        {
            get { return datosCampaña; }
            set
            {
                if (datosCampaña != value)
                {
                    datosCampaña = value;
                    NotifyOfPropertyChange("DatosCampaña");
                }
            }
        }

        /// <summary>
        /// A group of independent flags whose names mention contract codes. None is derived from
        /// CodigoContrato, so setting CodigoContrato to 402 leaves this flag as it was.
        /// </summary>
        private bool otrosDatosContrato402o502;
        public bool OtrosDatosContrato402o502
        {
            get { return otrosDatosContrato402o502; }
            set
            {
                if (otrosDatosContrato402o502 != value)
                {
                    otrosDatosContrato402o502 = value;
                    NotifyOfPropertyChange("OtrosDatosContrato402o502");
                }
            }
        }
        
        private bool otrosDatosContrato430o530;
        public bool OtrosDatosContrato430o530
        {
            get { return otrosDatosContrato430o530; }
            set
            {
                if (otrosDatosContrato430o530 != value)
                {
                    otrosDatosContrato430o530 = value;
                    NotifyOfPropertyChange("OtrosDatosContrato430o530");
                }
            }
        }

        private bool otrosDatosContrato421;
        public bool OtrosDatosContrato421
        {
            get { return otrosDatosContrato421; }
            set
            {
                if (otrosDatosContrato421 != value)
                {
                    otrosDatosContrato421 = value;
                    NotifyOfPropertyChange("OtrosDatosContrato421");
                }
            }
        }

        private bool otrosDatosContrato401o501o450o550;
        public bool OtrosDatosContrato401o501o450o550
        {
            get { return otrosDatosContrato401o501o450o550; }
            set
            {
                if (otrosDatosContrato401o501o450o550 != value)
                {
                    otrosDatosContrato401o501o450o550 = value;
                    NotifyOfPropertyChange("OtrosDatosContrato401o501o450o550");
                }
            }
        }

        private bool otrosDatosContratoLey52011;
        public bool OtrosDatosContratoLey52011
        {
            get { return otrosDatosContratoLey52011; }
            set
            {
                if (otrosDatosContratoLey52011 != value)
                {
                    otrosDatosContratoLey52011 = value;
                    NotifyOfPropertyChange("OtrosDatosContratoLey52011");
                }
            }
        }

        private bool otrosDatosContrato421o450;
        public bool OtrosDatosContrato421o450
        {
            get { return otrosDatosContrato421o450; }
            set
            {
                if (otrosDatosContrato421o450 != value)
                {
                    otrosDatosContrato421o450 = value;
                    NotifyOfPropertyChange("OtrosDatosContrato421o450");
                }
            }
        }

        private bool otrosDatosContrato421o450bis;
        public bool OtrosDatosContrato421o450bis
        {
            get { return otrosDatosContrato421o450bis; }
            set
            {
                if (otrosDatosContrato421o450bis != value)
                {
                    otrosDatosContrato421o450bis = value;
                    NotifyOfPropertyChange("OtrosDatosContrato421o450bis");
                }
            }
        }


        private bool otrosDatosContratoProgramaActivacionEmpleo;
        public bool OtrosDatosContratoProgramaActivacionEmpleo
        {
            get { return otrosDatosContratoProgramaActivacionEmpleo; }
            set
            {
                if (otrosDatosContratoProgramaActivacionEmpleo != value)
                {
                    otrosDatosContratoProgramaActivacionEmpleo = value;
                    NotifyOfPropertyChange("OtrosDatosContratoProgramaActivacionEmpleo");
                }
            }
        }

        /// <summary>
        /// The three ApoyoEmprendedores flags are independent booleans. In this class none implies,
        /// sets or clears another.
        /// </summary>
        private bool apoyoEmprendedoresPrimerContrato;
        public bool ApoyoEmprendedoresPrimerContrato
        {
            get { return apoyoEmprendedoresPrimerContrato; }
            set
            {
                if (apoyoEmprendedoresPrimerContrato != value)
                {
                    apoyoEmprendedoresPrimerContrato = value;
                    NotifyOfPropertyChange("ApoyoEmprendedoresPrimerContrato");
                }
            }
        }

        private bool apoyoEmprendedoresContratoSinDeduccionFiscal;
        public bool ApoyoEmprendedoresContratoSinDeduccionFiscal
        {
            get { return apoyoEmprendedoresContratoSinDeduccionFiscal; }
            set
            {
                if (apoyoEmprendedoresContratoSinDeduccionFiscal != value)
                {
                    apoyoEmprendedoresContratoSinDeduccionFiscal = value;
                    NotifyOfPropertyChange("ApoyoEmprendedoresContratoSinDeduccionFiscal");
                }
            }
        }

        private bool apoyoEmprendedoresDesempleadoBeneficiario;
        public bool ApoyoEmprendedoresDesempleadoBeneficiario
        {
            get { return apoyoEmprendedoresDesempleadoBeneficiario; }
            set
            {
                if (apoyoEmprendedoresDesempleadoBeneficiario != value)
                {
                    apoyoEmprendedoresDesempleadoBeneficiario = value;
                    NotifyOfPropertyChange("ApoyoEmprendedoresDesempleadoBeneficiario");
                }
            }
        }

        /// <summary>
        /// Notifies like its neighbours above. OficinaEmpleo and NumeroRegistroContrato right after
        /// it are plain properties, so when code fills the registration data, a bound view
        /// refreshes only the date.
        /// </summary>
        private DateTime? fechaRegistro;
        public DateTime? FechaRegistro
        {
            get { return fechaRegistro; }
            set
            {
                if (fechaRegistro != value)
                {
                    fechaRegistro = value;
                    NotifyOfPropertyChange("FechaRegistro");
                }
            }
        }

        private string oficinaEmpleo;
        public string OficinaEmpleo
        {
            get { return oficinaEmpleo; }
            set { oficinaEmpleo = value; }
        }

        private string numeroRegistroContrato;
        public string NumeroRegistroContrato
        {
            get { return numeroRegistroContrato; }
            set { numeroRegistroContrato = value; }
        }


        /// <summary>
        /// LeyFomentoEmpleo and ColectivoFomentoEmpleo are stored separately, and no attribute
        /// links them. A collective can be set while the flag is false.
        /// </summary>
        private bool leyFomentoEmpleo;
        public bool LeyFomentoEmpleo
        {
            get { return leyFomentoEmpleo; }
            set
            {
                if (leyFomentoEmpleo != value)
                {
                    leyFomentoEmpleo = value;
                    NotifyOfPropertyChange("LeyFomentoEmpleo");
                }
            }
        }

        private TipoColectivoFomentoEmpleoEnum? colectivoFomentoEmpleo;
        public TipoColectivoFomentoEmpleoEnum? ColectivoFomentoEmpleo
        {
            get { return colectivoFomentoEmpleo; }
            set
            {
                if (colectivoFomentoEmpleo != value)
                {
                    colectivoFomentoEmpleo = value;
                    NotifyOfPropertyChange("ColectivoFomentoEmpleo");
                }
            }
        }

        /// <summary>
        /// The relieved-worker fields carry no attribute. As far as this class goes, a
        /// TipoTrabajadorRelevado can be set with no names, and names without a type.
        /// </summary>
        private TipoTrabajadorRelevadoEnum? tipoTrabajadorRelevado;
        public TipoTrabajadorRelevadoEnum? TipoTrabajadorRelevado
        {
            get { return tipoTrabajadorRelevado; }
            set
            {
                if (tipoTrabajadorRelevado != value)
                {
                    tipoTrabajadorRelevado = value;
                    NotifyOfPropertyChange("TipoTrabajadorRelevado");
                }
            }
        }

        private string nombreTrabajadorRelevado;
        public string NombreTrabajadorRelevado
        {
            get { return nombreTrabajadorRelevado; }
            set
            {
                if (nombreTrabajadorRelevado != value)
                {
                    nombreTrabajadorRelevado = value;
                    NotifyOfPropertyChange("NombreTrabajadorRelevado");
                }
            }
        }

        private string primerApellidoTrabajadorRelevado;
        public string PrimerApellidoTrabajadorRelevado
        {
            get { return primerApellidoTrabajadorRelevado; }
            set
            {
                if (primerApellidoTrabajadorRelevado != value)
                {
                    primerApellidoTrabajadorRelevado = value;
                    NotifyOfPropertyChange("PrimerApellidoTrabajadorRelevado");
                }
            }
        }

        private string segundoApellidoTrabajadorRelevado;
        public string SegundoApellidoTrabajadorRelevado
        {
            get { return segundoApellidoTrabajadorRelevado; }
            set
            {
                if (segundoApellidoTrabajadorRelevado != value)
                {
                    segundoApellidoTrabajadorRelevado = value;
                    NotifyOfPropertyChange("SegundoApellidoTrabajadorRelevado");
                }
            }
        }

        /// <summary>
        /// The user-company block (CifNifEmpresaUsuaria, CccEmpresaUsuaria, RegimenEmpresaUsuaria,
        /// RazonSocialEmpresaUsuaria) is unattributed, unlike the company's own CifNif, Ccc,
        /// Regimen and RazonSocialEmpresa, which carry IsRequired.
        /// </summary>
        private string cifNifEmpresaUsuaria;
        public string CifNifEmpresaUsuaria
        {
            get { return cifNifEmpresaUsuaria; }
            set
            {
                if (cifNifEmpresaUsuaria != value)
                {
                    cifNifEmpresaUsuaria = value;
                    NotifyOfPropertyChange("CifNifEmpresaUsuaria");
                }
            }
        }

        private string cccEmpresaUsuaria;
        public string CccEmpresaUsuaria
        {
            get { return cccEmpresaUsuaria; }
            set
            {
                if (cccEmpresaUsuaria != value)
                {
                    cccEmpresaUsuaria = value;
                    NotifyOfPropertyChange("CccEmpresaUsuaria");
                }
            }
        }

        private RegimenDto regimenEmpresaUsuaria;
        public RegimenDto RegimenEmpresaUsuaria
        {
            get { return regimenEmpresaUsuaria; }
            set
            {
                if (regimenEmpresaUsuaria != value)
                {
                    regimenEmpresaUsuaria = value;
                    NotifyOfPropertyChange("RegimenEmpresaUsuaria");
                }
            }
        }

        private string razonSocialEmpresaUsuaria;
        public string RazonSocialEmpresaUsuaria
        {
            get { return razonSocialEmpresaUsuaria; }
            set
            {
                if (razonSocialEmpresaUsuaria != value)
                {
                    razonSocialEmpresaUsuaria = value;
                    NotifyOfPropertyChange("RazonSocialEmpresaUsuaria");
                }
            }
        }

        private bool indicadorContratoPlantilla;
        public bool IndicadorContratoPlantilla
        {
            get { return indicadorContratoPlantilla; }
            set
            {
                if (indicadorContratoPlantilla != value)
                {
                    indicadorContratoPlantilla = value;
                    NotifyOfPropertyChange("IndicadorContratoPlantilla");
                }
            }
        }

        private bool indicadorEmpresarioAutonomo;
        public bool IndicadorEmpresarioAutonomo
        {
            get { return indicadorEmpresarioAutonomo; }
            set
            {
                if (indicadorEmpresarioAutonomo != value)
                {
                    indicadorEmpresarioAutonomo = value;
                    NotifyOfPropertyChange("IndicadorEmpresarioAutonomo");
                }
            }
        }

        private TipoCodigoEtCoTeEnum? codigoEtCoTe;
        public TipoCodigoEtCoTeEnum? CodigoEtCoTe
        {
            get { return codigoEtCoTe; }
            set
            {
                if (codigoEtCoTe != value)
                {
                    codigoEtCoTe = value;
                    NotifyOfPropertyChange("CodigoEtCoTe");
                }
            }
        }

        /// <summary>
        /// Its IsRequired attribute takes this property's name and ContratoPredoctoral. That flag's
        /// setter re-announces this property, so bindings re-read it whenever the flag flips.
        /// </summary>
        private TipoEmpleadorContratoInvestigacionEnum? empleadorContratoInvestigacion;
        [IsRequired("EmpleadorContratoInvestigacion", "ContratoPredoctoral")]
        public TipoEmpleadorContratoInvestigacionEnum? EmpleadorContratoInvestigacion
        {
            get { return empleadorContratoInvestigacion; }
            set
            {
                if (empleadorContratoInvestigacion != value)
                {
                    empleadorContratoInvestigacion = value;
                    NotifyOfPropertyChange("EmpleadorContratoInvestigacion");
                }
            }
        }

        private TipoTrabajadorContratoInvestigacionEnum? trabajadorContratoInvestigacion;
        public TipoTrabajadorContratoInvestigacionEnum? TrabajadorContratoInvestigacion
        {
            get { return trabajadorContratoInvestigacion; }
            set
            {
                if (trabajadorContratoInvestigacion != value)
                {
                    trabajadorContratoInvestigacion = value;
                    NotifyOfPropertyChange("TrabajadorContratoInvestigacion");
                }
            }
        }

        /// <summary>
        /// Unlike ContratoPredoctoral below, changing this flag re-announces only itself.
        /// </summary>
        private bool contratoInvestigadorFormacion;
        public bool ContratoInvestigadorFormacion
        {
            get { return contratoInvestigadorFormacion; }
            set
            {
                if (contratoInvestigadorFormacion != value)
                {
                    contratoInvestigadorFormacion = value;
                    NotifyOfPropertyChange("ContratoInvestigadorFormacion");
                }
            }
        }

        private bool contratoPredoctoral;
        public bool ContratoPredoctoral
        {
            get { return contratoPredoctoral; }
            set
            {
                if (contratoPredoctoral != value)
                {
                    contratoPredoctoral = value;
                    NotifyOfPropertyChange("ContratoPredoctoral");
                    // The lambda overload takes the property name from the expression.
                    // EmpleadorContratoInvestigacion has not changed, but raising it lets a view
                    // re-evaluate it, because its attribute names ContratoPredoctoral.
                    NotifyOfPropertyChange(() => EmpleadorContratoInvestigacion);
                }
            }
        }


        /// <summary>
        /// CorporacionLocal, TipoActuacionEmploPublico, NumeroSecuenciaActuacion and
        /// EjercicioPresupuestario carry no attribute. The two ints default to 0, which cannot be
        /// told apart from an entered 0.
        /// </summary>
        private TipoCorporacionLocalEnum? corporacionLocal;
        public TipoCorporacionLocalEnum? CorporacionLocal
        {
            get { return corporacionLocal; }
            set
            {
                if (corporacionLocal != value)
                {
                    corporacionLocal = value;
                    NotifyOfPropertyChange("CorporacionLocal");
                }
            }
        }

        private TipoActuacionEmploPublicoEnum? tipoActuacionEmploPublico;
        public TipoActuacionEmploPublicoEnum? TipoActuacionEmploPublico
        {
            get { return tipoActuacionEmploPublico; }
            set
            {
                if (tipoActuacionEmploPublico != value)
                {
                    tipoActuacionEmploPublico = value;
                    NotifyOfPropertyChange("TipoActuacionEmploPublico");
                }
            }
        }

        private int numeroSecuenciaActuacion;
        public int NumeroSecuenciaActuacion
        {
            get { return numeroSecuenciaActuacion; }
            set
            {
                if (numeroSecuenciaActuacion != value)
                {
                    numeroSecuenciaActuacion = value;
                    NotifyOfPropertyChange("NumeroSecuenciaActuacion");
                }
            }
        }

        private int ejercicioPresupuestario;
        public int EjercicioPresupuestario
        {
            get { return ejercicioPresupuestario; }
            set
            {
                if (ejercicioPresupuestario != value)
                {
                    ejercicioPresupuestario = value;
                    NotifyOfPropertyChange("EjercicioPresupuestario");
                }
            }
        }

        /// <summary>
        /// Its IsRequired attribute takes this property's name and IsContratoInterinidad, so the
        /// cause is linked to the worker's contract modality.
        /// </summary>
        private CausaInterinidadEnum? causaInterinidad;
        [IsRequired("CausaInterinidad", "IsContratoInterinidad")]
        public CausaInterinidadEnum? CausaInterinidad
        {
            get { return causaInterinidad; }
            set
            {
                if (causaInterinidad != value)
                {
                    causaInterinidad = value;
                    NotifyOfPropertyChange("CausaInterinidad");
                }
            }
        }

        public bool IsContratoInterinidad
        {
            // Reads ModalidadContratoTrabajador, not ModalidadContrato; the two hold different
            // enum types, and only the former is compared here. Null gives false, as does any
            // value other than Interinidad.
            get { return ModalidadContratoTrabajador.HasValue && ModalidadContratoTrabajador.Value == Domain.Entities.Maestros.ModalidadContratoEnum.Interinidad; }
        }

        private TipoColectivoBonificadoEnum? colectivoBonificado;
        public TipoColectivoBonificadoEnum? ColectivoBonificado
        {
            get { return colectivoBonificado; }
            set
            {
                if (colectivoBonificado != value)
                {
                    colectivoBonificado = value;
                    NotifyOfPropertyChange("ColectivoBonificado");
                }
            }
        }

        /// <summary>
        /// IndicadorEmpleadoAutonomo, IndicadorEmpresarioAutonomo above and the auto-property
        /// IndicadorEmpleadorAutonomo further down are three separate stored flags. Setting one
        /// leaves the others unchanged.
        /// </summary>
        private bool indicadorEmpleadoAutonomo;
        public bool IndicadorEmpleadoAutonomo
        {
            get { return indicadorEmpleadoAutonomo; }
            set
            {
                if (indicadorEmpleadoAutonomo != value)
                {
                    indicadorEmpleadoAutonomo = value;
                    NotifyOfPropertyChange("IndicadorEmpleadoAutonomo");
                }
            }
        }

        private bool empresaInsercion;
        public bool EmpresaInsercion
        {
            get { return empresaInsercion; }
            set
            {
                if (empresaInsercion != value)
                {
                    empresaInsercion = value;
                    NotifyOfPropertyChange("EmpresaInsercion");
                }
            }
        }

        private bool acogidoMaternidadExcedencia;
        public bool AcogidoMaternidadExcedencia
        {
            get { return acogidoMaternidadExcedencia; }
            set
            {
                if (acogidoMaternidadExcedencia != value)
                {
                    acogidoMaternidadExcedencia = value;
                    NotifyOfPropertyChange("AcogidoMaternidadExcedencia");
                }
            }
        }

        /// <summary>
        /// Null means no part-time type has been chosen. GetHorasMinutosSegunJornada treats null
        /// like Jornada1826 when it sets the hour limit.
        /// </summary>
        private TipoJornadaTiempoParcialEnum? jornadaTiempoParcial;

        [RequiredIfPropertyEqualsTo("IsContratoTiempoParcial", true)]
        public TipoJornadaTiempoParcialEnum? JornadaTiempoParcial
        {
            get { return jornadaTiempoParcial; }
            set
            {
                if (jornadaTiempoParcial != value)
                {
                    jornadaTiempoParcial = value;
                    // Runs after the field is stored, because GetHorasMinutosSegunJornada reads
                    // JornadaTiempoParcial. Called before the assignment, it would compute the
                    // limit for the old type.
                    GetHorasMinutosSegunJornada();
                    NotifyOfPropertyChange("JornadaTiempoParcial");
                    // The hours value itself is unchanged, but it is re-announced after
                    // MaxJornadaHoras has been updated. A view then re-checks it against the new
                    // limit; for example, 20 hours is re-read once the limit drops to 9.
                    NotifyOfPropertyChange(() => JornadaTiempoParcialHoras);
                }
            }
        }

        /// <summary>
        /// When IsContratoTiempoParcial is false this returns Jornada1826, whatever
        /// JornadaTiempoParcial holds. When it is true it passes JornadaTiempoParcial through, null
        /// included; for example, a stored JornadaInferior50PorCiento reads as Jornada1826 while
        /// the flag is off.
        /// </summary>
        public TipoJornadaTiempoParcialEnum? TipoJornadaTiempoParcial
        {
            get
            {
                return IsContratoTiempoParcial ? JornadaTiempoParcial : TipoJornadaTiempoParcialEnum.Jornada1826;
            }
        }


        /// <summary>
        /// A stored flag without notification. It decides both TipoJornadaTiempoParcial and whether
        /// JornadaTiempoParcial's attribute applies, and flipping it re-announces neither.
        /// </summary>
        private bool isContratoTiempoParcial;
        public bool IsContratoTiempoParcial
        {
            get { return isContratoTiempoParcial; }
            set { isContratoTiempoParcial = value; }
        }

        /// <summary>
        /// The limit that JornadaTiempoParcialHoras's attribute reads by name. It is 0 until
        /// GetHorasMinutosSegunJornada first runs, either on the first real change of
        /// JornadaTiempoParcial or on an outside call.
        /// </summary>
        private int maxJornadasHoras;
        public int MaxJornadaHoras
        {
            get { return maxJornadasHoras; }
            set
            {
                if (value != maxJornadasHoras)
                {
                    maxJornadasHoras = value;
                    NotifyOfPropertyChange("MaxJornadaHoras");
                }
            }
        }

        /// <summary>
        /// Plain property without notification, 0 by default. GetHorasMinutosSegunJornada sets only
        /// the hours limit, not this one.
        /// </summary>
        private int maxJornadaMinutos;
        public int MaxJornadaMinutos
        {
            get { return maxJornadaMinutos; }
            set { maxJornadaMinutos = value; }
        }

        /// <summary>
        /// Sets MaxJornadaHoras through its setter, so a change is also notified. Null, Jornada1826
        /// and JornadaSuperior75PorCiento give 1826, JornadaSuperior50PorCientoInferior75PorCiento
        /// gives 9, and JornadaInferior50PorCiento gives 40. Switching from
        /// JornadaInferior50PorCiento to null moves the limit from 40 to 1826. Running it again
        /// with the same type changes nothing and, through the setter's comparison, raises nothing.
        /// It is public, so callers can also refresh the limit without changing the type.
        /// </summary>
        public void GetHorasMinutosSegunJornada()
        {
            // Handled before the switch. A null value would match no case and fall into default,
            // which leaves the limit unchanged, so without this branch an unset type could keep a
            // stale 9 or 40.
            if (!JornadaTiempoParcial.HasValue)
            {
                MaxJornadaHoras = 1826;
                return;
            }

            switch (JornadaTiempoParcial)
            {
                case TipoJornadaTiempoParcialEnum.Jornada1826:
                    MaxJornadaHoras = 1826;
                    break;
                case TipoJornadaTiempoParcialEnum.JornadaSuperior50PorCientoInferior75PorCiento:
                    MaxJornadaHoras = 9;
                    break;
                case TipoJornadaTiempoParcialEnum.JornadaSuperior75PorCiento:
                    MaxJornadaHoras = 1826;
                    break;
                case TipoJornadaTiempoParcialEnum.JornadaInferior50PorCiento:
                    MaxJornadaHoras = 40;
                    break;
                // Enum members not listed above, and integer values outside the enum, keep
                // whatever MaxJornadaHoras already holds.
                default:
                    break;
            }
        }


        private int jornadaTiempoParcialHoras;
        /// <summary>
        /// The attribute reads the limit from MaxJornadaHoras by name, so the check follows the
        /// current part-time type: 40 under JornadaInferior50PorCiento and 9 under
        /// JornadaSuperior50PorCientoInferior75PorCiento.
        /// </summary>
        [RangeByTipoJornada("MaxJornadaHoras")]
        public int JornadaTiempoParcialHoras
        {
            get { return jornadaTiempoParcialHoras; }
            set
            {
                if (jornadaTiempoParcialHoras != value)
                {
                    jornadaTiempoParcialHoras = value;
                    NotifyOfPropertyChange("JornadaTiempoParcialHoras");
                }
            }
        }

        private int jornadaTiempoParcialMinutos;
        /// <summary>
        /// RangeAttribute puts the minimum into {1} and the maximum into {2}, so the message shows
        /// 0 and 59. A value of 60 fails the range; nothing carries it over into the hours.
        /// </summary>
        [Range(0, 59, ErrorMessage = "El valor debe estar entre {1} y {2}.")]
        public int JornadaTiempoParcialMinutos
        {
            get { return jornadaTiempoParcialMinutos; }
            set
            {
                if (jornadaTiempoParcialMinutos != value)
                {
                    jornadaTiempoParcialMinutos = value;
                    NotifyOfPropertyChange("JornadaTiempoParcialMinutos");
                }
            }
        }

        /// <summary>
        /// The convenio and formacion hour and minute pairs carry no range attribute, so any int,
        /// negatives included, is stored.
        /// </summary>
        private int jornadaTiempoParcialHorasConvenio;
        public int JornadaTiempoParcialHorasConvenio
        {
            get { return jornadaTiempoParcialHorasConvenio; }
            set
            {
                if (jornadaTiempoParcialHorasConvenio != value)
                {
                    jornadaTiempoParcialHorasConvenio = value;
                    NotifyOfPropertyChange("JornadaTiempoParcialHorasConvenio");
                }
            }
        }

        private int jornadaTiempoParcialMinutosConvenio;
        public int JornadaTiempoParcialMinutosConvenio
        {
            get { return jornadaTiempoParcialMinutosConvenio; }
            set
            {
                if (jornadaTiempoParcialMinutosConvenio != value)
                {
                    jornadaTiempoParcialMinutosConvenio = value;
                    NotifyOfPropertyChange("JornadaTiempoParcialMinutosConvenio");
                }
            }
        }

        private int jornadaTiempoParcialHorasFormacion;
        public int JornadaTiempoParcialHorasFormacion
        {
            get { return jornadaTiempoParcialHorasFormacion; }
            set
            {
                if (jornadaTiempoParcialHorasFormacion != value)
                {
                    jornadaTiempoParcialHorasFormacion = value;
                    NotifyOfPropertyChange("JornadaTiempoParcialHorasFormacion");
                }
            }
        }

        private int jornadaTiempoParcialMinutosFormacion;
        public int JornadaTiempoParcialMinutosFormacion
        {
            get { return jornadaTiempoParcialMinutosFormacion; }
            set
            {
                if (jornadaTiempoParcialMinutosFormacion != value)
                {
                    jornadaTiempoParcialMinutosFormacion = value;
                    NotifyOfPropertyChange("JornadaTiempoParcialMinutosFormacion");
                }
            }
        }

        private TipoColectivoEdadFormacionEnum? colectivoEdadFormacion;
        /// <summary>
        /// Its attribute names IsContrato421 and true, so the age collective is linked to that
        /// single contract code.
        /// </summary>
        [RequiredIfPropertyEqualsTo("IsContrato421", true)]
        public TipoColectivoEdadFormacionEnum? ColectivoEdadFormacion
        {
            get { return colectivoEdadFormacion; }
            set
            {
                if (colectivoEdadFormacion != value)
                {
                    colectivoEdadFormacion = value;
                    NotifyOfPropertyChange("ColectivoEdadFormacion");
                }
            }
        }

        public bool IsContrato421
        {
            // True only for code 421; 420 or the default 0 gives false.
            get { return CodigoContrato == 421; }
        }


        private decimal porcentajeJubilacion;
        /// <summary>
        /// The attribute names IsContrato540 and the bounds 25 and 75, tying this percentage to
        /// that one contract code. Being decimal, it can hold fractions such as 37.5.
        /// </summary>
        [RangeRequiredIfPropertyEqualsTo("IsContrato540", true, 25, 75)]
        public decimal PorcentajeJubilacion
        {
            get { return porcentajeJubilacion; }
            set
            {
                if (porcentajeJubilacion != value)
                {
                    porcentajeJubilacion = value;
                    NotifyOfPropertyChange("PorcentajeJubilacion");
                }
            }
        }

        public bool IsContrato540
        {
            // True only for code 540, and recomputed on each read.
            get { return CodigoContrato == 540; }
        }

        private bool indicadorFormacionTeorica;
        public bool IndicadorFormacionTeorica
        {
            get { return indicadorFormacionTeorica; }
            set
            {
                if (indicadorFormacionTeorica != value)
                {
                    indicadorFormacionTeorica = value;
                    NotifyOfPropertyChange("IndicadorFormacionTeorica");
                }
            }
        }

        private bool periodoActividad;
        public bool PeriodoActividad
        {
            get { return periodoActividad; }
            set
            {
                if (periodoActividad != value)
                {
                    periodoActividad = value;
                    NotifyOfPropertyChange("PeriodoActividad");
                }
            }
        }

        private bool trabajosFijosDiscontinuos;
        public bool TrabajosFijosDiscontinuos
        {
            get { return trabajosFijosDiscontinuos; }
            set
            {
                if (trabajosFijosDiscontinuos != value)
                {
                    trabajosFijosDiscontinuos = value;
                    NotifyOfPropertyChange("TrabajosFijosDiscontinuos");
                }
            }
        }

        private decimal porcentajeJornadaPactada;
        public decimal PorcentajeJornadaPactada
        {
            get { return porcentajeJornadaPactada; }
            set
            {
                if (porcentajeJornadaPactada != value)
                {
                    porcentajeJornadaPactada = value;
                    NotifyOfPropertyChange("PorcentajeJornadaPactada");
                }
            }
        }

        /// <summary>
        /// Annual hours are split into two ints for hours and minutes. Neither has a range
        /// attribute, so 90 minutes is stored as given rather than folded into the hours.
        /// </summary>
        private int numeroHorasAnualesHoras;
        public int NumeroHorasAnualesHoras
        {
            get { return numeroHorasAnualesHoras; }
            set
            {
                if (numeroHorasAnualesHoras != value)
                {
                    numeroHorasAnualesHoras = value;
                    NotifyOfPropertyChange("NumeroHorasAnualesHoras");
                }
            }
        }

        private int numeroHorasAnualesMinutos;
        public int NumeroHorasAnualesMinutos
        {
            get { return numeroHorasAnualesMinutos; }
            set
            {
                if (numeroHorasAnualesMinutos != value)
                {
                    numeroHorasAnualesMinutos = value;
                    NotifyOfPropertyChange("NumeroHorasAnualesMinutos");
                }
            }
        }

        private LimiteGrupoTarifaDto grupoTarifa;
        public LimiteGrupoTarifaDto GrupoTarifa
        {
            get { return grupoTarifa; }
            set
            {
                if (grupoTarifa != value)
                {
                    grupoTarifa = value;
                    NotifyOfPropertyChange("GrupoTarifa");
                }
            }
        }

        private bool insercionContrato450o550;
        public bool InsercionContrato450o550
        {
            get { return insercionContrato450o550; }
            set
            {
                if (insercionContrato450o550 != value)
                {
                    insercionContrato450o550 = value;
                    NotifyOfPropertyChange("InsercionContrato450o550");
                }
            }
        }

        private TitulacionAcademicaDto titulacionAcademica;
        /// <summary>
        /// The attribute takes this property's name and IsRequiredTitulacionAcademica, so the
        /// degree is linked to the worker's contract modality.
        /// </summary>
        [IsRequired("TitulacionAcademica", "IsRequiredTitulacionAcademica")]
        public TitulacionAcademicaDto TitulacionAcademica
        {
            get { return titulacionAcademica; }
            set
            {
                if (titulacionAcademica != value)
                {
                    titulacionAcademica = value;
                    NotifyOfPropertyChange("TitulacionAcademica");
                }
            }
        }

        public bool IsRequiredTitulacionAcademica
        {
            // True only when ModalidadContratoTrabajador holds Practicas; null or any other
            // modality gives false. Like IsContratoInterinidad, it reads the
            // Domain.Entities.Maestros enum.
            get { return ModalidadContratoTrabajador.HasValue && ModalidadContratoTrabajador.Value == Domain.Entities.Maestros.ModalidadContratoEnum.Practicas; }
        }

        private bool certificadoProfesionalidad;
        public bool CertificadoProfesionalidad
        {
            get { return certificadoProfesionalidad; }
            set
            {
                if (certificadoProfesionalidad != value)
                {
                    certificadoProfesionalidad = value;
                    NotifyOfPropertyChange("CertificadoProfesionalidad");
                }
            }
        }

        /// <summary>
        /// ModalidadContratoExclusionSocial450_550 further down is a separate auto-property of
        /// another enum type, and setting this one does not fill it.
        /// </summary>
        private TipoModalidadContratoExclusionSocialEnum? modalidadContratoExclusionSocial;
        public TipoModalidadContratoExclusionSocialEnum? ModalidadContratoExclusionSocial
        {
            get { return modalidadContratoExclusionSocial; }
            set
            {
                if (modalidadContratoExclusionSocial != value)
                {
                    modalidadContratoExclusionSocial = value;
                    NotifyOfPropertyChange("ModalidadContratoExclusionSocial");
                }
            }
        }

        private bool indicadorContratoAltaDireccion;
        public bool IndicadorContratoAltaDireccion
        {
            get { return indicadorContratoAltaDireccion; }
            set
            {
                if (indicadorContratoAltaDireccion != value)
                {
                    indicadorContratoAltaDireccion = value;
                    NotifyOfPropertyChange("IndicadorContratoAltaDireccion");
                }
            }
        }

        private bool indicadorContratoEscrito;
        public bool IndicadorContratoEscrito
        {
            get { return indicadorContratoEscrito; }
            set
            {
                if (indicadorContratoEscrito != value)
                {
                    indicadorContratoEscrito = value;
                    NotifyOfPropertyChange("IndicadorContratoEscrito");
                }
            }
        }

        private TipoFirmaCopiaBasicaEnum? firmaCopiaBasica;
        public TipoFirmaCopiaBasicaEnum? FirmaCopiaBasica
        {
            get { return firmaCopiaBasica; }
            set
            {
                if (firmaCopiaBasica != value)
                {
                    firmaCopiaBasica = value;
                    NotifyOfPropertyChange("FirmaCopiaBasica");
                }
            }
        }


        /// <summary>
        /// Free text stored next to FirmaCopiaBasica. Neither one requires the other here.
        /// </summary>
        private string textoCopiaBasica;
        public string TextoCopiaBasica
        {
            get { return textoCopiaBasica; }
            set
            {
                if (textoCopiaBasica != value)
                {
                    textoCopiaBasica = value;
                    NotifyOfPropertyChange("TextoCopiaBasica");
                }
            }
        }

        /// <summary>
        /// Read on every access by IsContratoTransformacion, IsContratoInsercion, IsContrato421 and
        /// IsContrato540. Its setter notifies only CodigoContrato, so views bound to those flags,
        /// or to fields whose attributes name them, must re-read after a change. The default 0
        /// matches none of their codes, so all four start false.
        /// </summary>
        private int codigoContrato;
        public int CodigoContrato
        {
            get { return codigoContrato; }
            set
            {
                if (codigoContrato != value)
                {
                    codigoContrato = value;
                    NotifyOfPropertyChange("CodigoContrato");
                }
            }
        }

        /// <summary>
        /// Not attributed and independent of PoblacionResidencia. Nothing here keeps the province
        /// and the town consistent.
        /// </summary>
        private ProvinciaDto provinciaTrabajador;
        public ProvinciaDto ProvinciaTrabajador
        {
            get { return provinciaTrabajador; }
            set
            {
                if (provinciaTrabajador != value)
                {
                    provinciaTrabajador = value;
                    NotifyOfPropertyChange("ProvinciaTrabajador");
                }
            }
        }

        #endregion

        #region ContratoTrabajoDatosContratoViewModel

        /// <summary>
        /// Required, and independent of CodigoContrato. Changing TipoContrato alone leaves
        /// IsContrato421 and the other code-based flags as they were.
        /// </summary>
        private TipoContratoEnum? tipoContrato;
        [IsRequired]
        public TipoContratoEnum? TipoContrato
        {
            get { return tipoContrato; }
            set
            {
                if (tipoContrato != value)
                {
                    tipoContrato = value;
                    NotifyOfPropertyChange("TipoContrato");
                }
            }
        }

        /// <summary>
        /// Uses the Enums.Contratos type through the alias at the top. ModalidadContratoTrabajador
        /// below holds a different enum type, and only that one drives IsContratoInterinidad and
        /// IsRequiredTitulacionAcademica.
        /// </summary>
        private ModalidadContratoEnum? modalidadContrato;
        [IsRequired]
        public ModalidadContratoEnum? ModalidadContrato
        {
            get { return modalidadContrato; }
            set
            {
                if (modalidadContrato != value)
                {
                    modalidadContrato = value;
                    NotifyOfPropertyChange("ModalidadContrato");
                }
            }
        }

        /// <summary>
        /// A new value changes IsContratoInterinidad and IsRequiredTitulacionAcademica on their
        /// next read, but only this property's name is notified.
        /// </summary>
        private Domain.Entities.Maestros.ModalidadContratoEnum? modalidadContratoTrabajador;
        [IsRequired]
        public Domain.Entities.Maestros.ModalidadContratoEnum? ModalidadContratoTrabajador
        {
            get { return modalidadContratoTrabajador; }
            set
            {
                if (modalidadContratoTrabajador != value)
                {
                    modalidadContratoTrabajador = value;
                    NotifyOfPropertyChange("ModalidadContratoTrabajador");
                }
            }
        }


        /// <summary>
        /// The enum is not nullable, so the field starts at NoDefinido instead of null, and a new
        /// DTO already holds a value.
        /// </summary>
        private TipoComunicacionContratoEnum tipoComunicacion = TipoComunicacionContratoEnum.NoDefinido;
        [IsRequired]
        public TipoComunicacionContratoEnum TipoComunicacion
        {
            get { return tipoComunicacion; }
            set
            {
                if (value != tipoComunicacion)
                {
                    tipoComunicacion = value;
                    NotifyOfPropertyChange("TipoComunicacion");
                    // IsVisibleEnvioTelematico is computed from TipoComunicacion, so it is
                    // re-announced here. Without this, a view that shows or hides the
                    // telematic-send controls would not update.
                    NotifyOfPropertyChange(()=>IsVisibleEnvioTelematico);
                }
            }
        }

        public bool IsVisibleEnvioTelematico
        {
            // True exactly when TipoComunicacion equals EnvioTelematico; NoDefinido, for example,
            // gives false.
            get { return this == null || TipoComunicacion != TipoComunicacionContratoEnum.EnvioTelematico ? false : true; }
        }

        /// <summary>
        /// The address parts for the company and the work centre are plain properties: no
        /// comparison, no notification and no attribute.
        /// </summary>
        private string numeroEmpresa;
        public string NumeroEmpresa
        {
            get { return numeroEmpresa; }
            set { numeroEmpresa = value; }
        }

        private string escaleraEmpresa;
        public string EscaleraEmpresa
        {
            get { return escaleraEmpresa; }
            set { escaleraEmpresa = value; }
        }

        private string puertaEmpresa;
        public string PuertaEmpresa
        {
            get { return puertaEmpresa; }
            set { puertaEmpresa = value; }
        }

        private TipoViaDto tipoViaEmpresa;
        public TipoViaDto TipoViaEmpresa
        {
            get { return tipoViaEmpresa; }
            set { tipoViaEmpresa = value; }
        }

        private string pisoEmpresa;
        public string PisoEmpresa
        {
            get { return pisoEmpresa; }
            set { pisoEmpresa = value; }
        }
        
        private string numeroCentroTrabajo;
        public string NumeroCentroTrabajo
        {
            get { return numeroCentroTrabajo; }
            set { numeroCentroTrabajo = value; }
        }

        private string escaleraCentroTrabajo;
        public string EscaleraCentroTrabajo
        {
            get { return escaleraCentroTrabajo; }
            set { escaleraCentroTrabajo = value; }
        }

        private string puertaCentroTrabajo;
        public string PuertaCentroTrabajo
        {
            get { return puertaCentroTrabajo; }
            set { puertaCentroTrabajo = value; }
        }

        private TipoViaDto tipoViaCentroTrabajo;
        public TipoViaDto TipoViaCentroTrabajo
        {
            get { return tipoViaCentroTrabajo; }
            set { tipoViaCentroTrabajo = value; }
        }

        private string domicilioSocialCentroTrabajo;
        public string DomicilioSocialCentroTrabajo
        {
            get { return domicilioSocialCentroTrabajo; }
            set { domicilioSocialCentroTrabajo = value; }
        }

        private string pisoCentroTrabajo;
        public string PisoCentroTrabajo
        {
            get { return pisoCentroTrabajo; }
            set { pisoCentroTrabajo = value; }
        }

        private DomicilioDto domicilioTrabajador;
        public DomicilioDto DomicilioTrabajador
        {
            get { return domicilioTrabajador; }
            set { domicilioTrabajador = value; }
        }

        /// <summary>
        /// The text that GenerarClausulasPdf turns into at most one entry. The setter compares
        /// strings by content before notifying.
        /// </summary>
        private string clausulasAdicionales;
        public string ClausulasAdicionales
        {
            get { return clausulasAdicionales; }
            set
            {
                if (value != clausulasAdicionales)
                {
                    clausulasAdicionales = value;
                    NotifyOfPropertyChange("ClausulasAdicionales");
                }
            }
        }

        /// <summary>
        /// Further data the Contrat@ files and the printed contract forms carry.
        /// </summary>
        public bool IND_ERE { get; set; }
        /// <summary>
        /// Like IND_ERE, these auto-properties raise no change notification and carry no validation
        /// attribute. Until assigned they hold false, 0 or null.
        /// </summary>
        public bool IsJaltaTo { get; set; }
        public bool FormacionDual { get; set; }
        public bool IndicadorIncorporacionActividad { get; set; }
        public bool IndicadorEmpleadorAutonomo { get; set; }
        public bool IndicativoPlanTransformacionRecuperacionResiliencia { get; set; }
        public bool PosesionCertCapacidadIntelectLimite { get; set; }
        public decimal CoeficienteParcialidad { get; set; }
        public string TrabajosFijosDiscontinuosString { get; set; }
        public string DuracionActividad { get; set; }
        public string ActividadCiclicaIntermitente { get; set; }
        public string DomiSocialCentroTrabajoFormatted { get; set; }
        public string NombreFichero { get; set; }
        public TxReaDec? TipoRealDecreto { get; set; }
        public TxOrdMinEnum? OrdenMinisterial { get; set; }
        public JornadaContratoEnum? JornadaContratoEnum { get; set; }
        public TipoModalidadContratoExclusionSocial450_550Enum? ModalidadContratoExclusionSocial450_550 { get; set; }
        /// <summary>
        /// Four start and end pairs stored as separate nullable dates. This class relates none of
        /// them to each other or to FechaInicioContrato.
        /// </summary>
        public DateTime? FechaInicioPeriodo1 { get; set; }
        public DateTime? FechaFinPeriodo1 { get; set; }
        public DateTime? FechaInicioPeriodo2 { get; set; }
        public DateTime? FechaFinPeriodo2 { get; set; }
        public DateTime? FechaInicioPeriodo3 { get; set; }
        public DateTime? FechaFinPeriodo3 { get; set; }
        public DateTime? FechaInicioPeriodo4 { get; set; }
        public DateTime? FechaFinPeriodo4 { get; set; }

        /// <summary>
        /// The texts of the additional clauses, one page each: the additional clauses written for
        /// the contract, or none.
        /// </summary>
        public IList<string> GenerarClausulasPdf()
        {
            // A new list on every call, so a caller may change it without affecting the DTO.
            var clausulas = new List<string>();
            // Null, empty or whitespace-only text gives an empty list, so "  " produces no entry.
            // Any other text is added as it stands, without trimming.
            if (!string.IsNullOrWhiteSpace(ClausulasAdicionales)) clausulas.Add(ClausulasAdicionales);
            return clausulas;
        }

        #endregion

        #endregion

        #region Validator

        /// <summary>
        /// Check the properties of the ContratoTrabajoDto
        /// </summary>
        public bool Validation()
        {
            // Creates a new validator on every call and hands it the whole DTO, this instance
            // included.
            var events = new ContratoTrabajoValidator();
            var validationResult = events.Validate(this);
            // Success needs both a non-null result and IsValid; if either is missing, it counts as
            // failure.
            var outPut = (validationResult != null && validationResult.IsValid);

            // On failure the method throws instead of returning, so a caller gets either true or
            // an exception, never false. When a result exists, the exception message is the
            // validator's errors joined into one string.
            if (!outPut)
                throw new System.ComponentModel.DataAnnotations.ValidationException(validationResult.GetErrorsAsString());

            // Reached only after a successful check, so the value returned here is true.
            return outPut;
        }

        #endregion

        #region ToValidate

        /// <summary>
        /// Extends the base list with the clause DTO, so anything that walks ToValidate also covers
        /// ClausulasContrato.
        /// </summary>
        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                // Adds to whatever list the base property returns.
                IList<BaseDtoWithTypeId<int>> outPut = base.ToValidate;
                // A null clause DTO is skipped, so a contract without clauses yields only the base
                // entries. Other nested DTOs, such as DomicilioTrabajador, are not added.
                if (ClausulasContrato != null)
                    outPut.Add(ClausulasContrato);
                return outPut;
            }
        }

        #endregion

        #region Autocomplete

        /// <summary>
        /// Appends the check letter to the representative's NIF when it is missing or wrong.
        /// CalculateNifCharacter supplies the expected letter, and an entry that already ends in it
        /// is left alone. Otherwise every ASCII letter is removed and the computed letter is
        /// appended, so "12345678" becomes "12345678" followed by that letter. The method is
        /// virtual, so a subclass can replace the whole rule.
        /// </summary>
        public virtual void AutocompleteNifLetterRepresentante()
        {
            // Null or empty input stops here, before StartsWith could be called on null.
            if (string.IsNullOrEmpty(NifRepresentanteEmpresa))
                return;

            //en caso de extranjero no realizamos el autocompletar
            if (NifRepresentanteEmpresa.StartsWith("X") || NifRepresentanteEmpresa.StartsWith("Y") || NifRepresentanteEmpresa.StartsWith("Z"))
                return;

            // Reached only for entries that do not begin with an upper-case X, Y or Z; a
            // lower-case "x" entry is not skipped, and running NifCifToUpper first sends
            // lower-case entries down the same path. Every string ends with the empty string, so
            // an empty computed letter also ends the method at the EndsWith check.
            string letter = NifCifValidationFunctions.CalculateNifCharacter(NifRepresentanteEmpresa);

            //tiene la letra bien
            if (NifRepresentanteEmpresa.EndsWith(letter))
                return;

            // Removes every ASCII letter wherever it sits, not only a trailing one, and keeps
            // digits and other characters. For example, "1234-5678 Q" with a non-matching Q
            // becomes "1234-5678 " before the letter is appended.
            string pattern = @"[a-zA-Z]";
            // Writes the backing field directly, so no notification is raised. A view bound to
            // NifRepresentanteEmpresa keeps showing the old text until it re-reads the property.
            nifRepresentanteEmpresa = new Regex(pattern).Replace(NifRepresentanteEmpresa, string.Empty);

            if (!string.IsNullOrEmpty(letter))
            {
                nifRepresentanteEmpresa += letter;
            }
        }

        /// <summary>
        /// Upper-cases only NifRepresentanteEmpresa; CifNif and the worker's DniNif are untouched.
        /// The assignment runs with notification switched off, so the view is not told of the
        /// change. ToUpper uses the current culture's casing rules.
        /// </summary>
        public void NifCifToUpper()
        {
            if (string.IsNullOrEmpty(NifRepresentanteEmpresa))
            {
                return;
            }

            // Silences the setter's NotifyOfPropertyChange. The setter still compares, so a value
            // that is already upper-case is not stored again.
            IsNotifying = false;
            NifRepresentanteEmpresa = NifRepresentanteEmpresa.ToUpper();
            // Sets notifications back to on without restoring the earlier state, so a caller that
            // had set IsNotifying to false finds it true afterwards.
            IsNotifying = true;
        }

        #endregion
    }
}
