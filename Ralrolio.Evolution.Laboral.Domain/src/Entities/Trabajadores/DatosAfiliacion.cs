/*
 * Holds an employee's social-security affiliation and contract selections as a persistence entity.
 * It mixes nullable enum properties, booleans, strings and dates with virtual reference
 * properties, most of them marked Clonable. The Get methods turn a selected value into a filing
 * code in one of four ways: a zero-padded integer value, a value-attribute lookup, the enum's
 * integer value plus one, or a fixed numeric mapping. Most of them return null when nothing is
 * chosen, but the relation-type helper returns an empty string and the contribution-type helper
 * returns 0. Every method only reads the entity's own properties and changes nothing, so they can
 * be called in any order.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    /// <summary>
    /// Social-security affiliation and contract details for an employee, with helpers that turn the
    /// selections into the codes used in social-security filings.
    /// </summary>
    public class DatosAfiliacion : Entity
    {
        /// <summary>
        /// Constructor protegido exigido por NHibernate
        /// </summary>
        protected internal DatosAfiliacion()
        { }

        #region Tipo regimen
        public TipoRegimenGeneral? TipoRegimenGeneral { get; set; }
        #endregion

        #region Situacion desempleo en que queda el trabajador al causar baja
        /// <summary>
        /// GetCodigoCondicionDesempleo reads this property without a null check and passes the
        /// nullable straight to GetValueAttribute, so the code it produces when nothing is set
        /// depends on that extension.
        /// </summary>
        public TipoSituacionDesempleoContratacion? SituacionDesempleoContratacion { get; set; }
        #endregion

        #region Tipo de relacion laboral
        /// <summary>
        /// GetTipoRelacionLaboral reads this property and turns an unset value into an empty string
        /// rather than null.
        /// </summary>
        public T52Enum? TipoRelacionLaboral { get; set; }
        #endregion

        #region Situacion Desempleo-Contratación de Caracter Especial que queda el trabajador al causar baja
        /// <summary>
        /// The referenced catalogue entry gets its Codigo and Value from separate constructor
        /// arguments, so the code filed for it is whatever string that entry was built with.
        /// </summary>
        [Clonable]
        public virtual TipoRelacionLaboralCaracterEspecial SituacionDesempleoContratacionCaracterEspecial { get; set; }
        #endregion

        #region Nivel formativo
        public TipoNivelFormativo? NivelFormativo { get; set; }
        #endregion

        #region Causa de la Contratación de Sustitución
        /// <summary>
        /// GetCodigoCausaSustitucion reads this property, and any member whose integer value is 88
        /// or more produces no code there.
        /// </summary>
        public TipoCausaContratoSustitucion? CausaContratoSustitucion { get; set; }
        #endregion

        #region NAF trabajador sustituido
        /// <summary>
        /// Stored exactly as entered; nothing in this class checks its length or format.
        /// </summary>
        public string NAFTrabajadorSustituido { get; set; }
        #endregion

        #region Colectivo trabajador
        public T61Enum? ColectivoTrabajador { get; set; }
        #endregion

        #region Mujer subrepresentada
        public Boolean MujerSubrepresentada { get; set; }
        #endregion

        #region Incapacitado readmitido
        public T101Enum? IncapacitadoReadmitido { get; set; }
        #endregion

        #region Primer trabajador autónomo
        public Boolean PrimerTrabajadorAutonomo { get; set; }
        #endregion

        #region Perceptor de renta activa de inserción
        public Boolean PerceptorRentaActivaInsercion { get; set; }
        #endregion

        #region Modalidad contratacion Bonificaciones - Colectivos Expecificos
        public Boolean ContratoDeRelevo { get; set; }
        public Boolean SubrogacionParcial { get; set; }

        #endregion

        #region Modalidad contratacion Bonificaciones - Trabajadores Especificos
        public Boolean TrabajadorSubvencionadoEnSuContratacion { get; set; }
        public Boolean TrabajadoraContratadaenlos24mesesPosterioresAlumbramiento { get; set; }
        #endregion





        #region Beneficiario del Sistema Nacional de Garantía Juvenil
        /// <summary>
        /// Like SituacionDesempleoContratacion, this property is handed to GetValueAttribute
        /// without a null check in GetCodigoBeneficiarioSistemaNacionalGarantiaJuvenil.
        /// </summary>
        public TipoBeneficiarioSistemaNacionalGarantiaJuvenil? BeneficiarioSistemaNacionalGarantiaJuvenil { get; set; }
        #endregion

        #region Fecha de la resolución reconocimiento trabajador incluído en colectivos
        public DateTime? FechaResolucion { get; set; }
        #endregion

        #region RED.JORNADA Checkbox y datos
        /// <summary>
        /// This flag is stored separately from the TipoReduccionJornada reference below.
        /// GetCodigoTipoReduccionJornada and
        /// AplicaBonificacionCoeficienteMinimoJornadaPorTipoReduccionJornada look only at the
        /// reference, so a set reference counts even when this flag is false.
        /// </summary>
        public Boolean ReduccionJornada { get; set; }
        [Clonable]
        public virtual TipoReduccionJornada TipoReduccionJornada { get; set; }
        /// <summary>
        /// Nullable, and no range is enforced on it in this class.
        /// </summary>
        public int? CoeficienteTiempoParcialInicial { get; set; }
        public DateTime? FechaInicioReduccionJornada { get; set; }
        #endregion

        #region Trabajador excluido cotización desempleo
        [Clonable]
        public virtual TipoTrabajadoresExcluidosCotizacionDesempleo TrabajadorExcluidoCotizacionDesempleo { get; set; }
        #endregion

        #region Tipo de contrato para el 540 en TA.2
        [Clonable]
        public virtual TipoContrato540 Contrato540 { get; set; }
        #endregion

        #region Trabajador en situación de exclusión social
        [Clonable]
        public virtual TiposituacionExclusionSocial TrabajadorEnSituacionExclusionsocial { get; set; }

        #endregion

        #region Mujer reincorporada
        /// <summary>
        /// GetCodigoMujerReincorporada reads this reference and returns null when it is missing.
        /// </summary>
        [Clonable]
        public virtual TipoMujerReincorporada MujerReincorporada { get; set; }
        #endregion

        #region Tipo de causa de cambio de puesto de trabajo
        /// <summary>
        /// GetCodigoTipoCausaCambioPuestoTrabajo derives its code from this enum's integer value
        /// plus one, so the member values must stay one below the filed codes.
        /// </summary>
        [Clonable]
        public virtual TipoCausaCambioPuestoTrabajo CausaCambioPuestoTrabajo { get; set; }
        #endregion

        #region Trabajador excedente del sector industrial
        [Clonable]
        public virtual TipoTrabajadorExcedenteSectorIndustrial TrabajadorExcedenteSectorIndustrial { get; set; }
        #endregion

        #region Relación de parentesco del contrato de empresarios con sus trabajadores
        /// <summary>
        /// GetCodigoRelacionParentescoEmpresario turns this reference into a code through the value
        /// attribute of its Value.
        /// </summary>
        [Clonable]
        public virtual TipoRelacionParentescoEmpresario RelacionParentescoEmpresario { get; set; }
        #endregion

        #region NSS de la persona física vinculada al trabajador autónomo por un contrato
        public String NSSPersonaFisicaVinculada { set; get; }
        #endregion

        #region % de  minusvalía del trabajador
        /// <summary>
        /// Being a non-nullable decimal, this holds 0 until it is assigned, so a 0 percentage
        /// cannot be told apart from one that was never entered.
        /// </summary>
        public decimal PorcentajeMinusvaliaTrabajador { get; set; }
        #endregion

        #region Representante sindical
        public Boolean RepresentanteSindical { get; set; }
        #endregion

        #region Oficina de Empleo

        [Clonable]
        public virtual AgenciaINEM OficinaEmpleo { get; set; }
        #endregion

        #region Clave de contratación

        public String ClaveContratacion { get; set; }

        #endregion

        #region FechaInicio

        public DateTime? FechaInicio { get; set; }

        #endregion

        #region NumeroRegistroContrato
        public String NumeroRegistroContrato { get; set; }
        #endregion

        #region FechaRegistroContrato

        public DateTime? FechaRegistroContrato { get; set; }

        #endregion

        #region NumeroRegistroLlamamiento

        public String NumeroRegistroLlamamiento { get; set; }

        #endregion

        #region FechaRegistroLlamamiento

        public DateTime? FechaRegistroLlamamiento { get; set; }

        #endregion

        #region Subcontrata o cede la prestación
        /// <summary>
        /// GetCodigoTipoSubcontratacionCesion reads this reference and files its integer value plus
        /// one.
        /// </summary>
        [Clonable]
        public virtual TipoSubcontratacion TipoSubcontratacionCesion { get; set; }
        #endregion

        #region Regimen General de la SS
        [Clonable]
        public virtual Regimen RegimenSS { get; set; }
        #endregion

        #region Codigo de la cuenta de cotizacion tras modificacion
        public String CodigoCuentaCotizacion { get; set; }
        #endregion

        #region Sistema especial agrario
        public Boolean SistemaEspecialAgrario { get; set; }
        public Boolean TrabajadorAmparoProgramasFomentoEmpleoAgrario { get; set; }
        #endregion

        #region Tipo de Cotización
        /// <summary>
        /// GetCodigoTipoDeCotizacionTrabajador maps only two members of this reference's enum and
        /// returns 0 for every other case.
        /// </summary>
        [Clonable]
        public virtual TipoCotizacionTrabajador TipoDeCotizacionTrabajador { get; set; }
        #endregion

        #region Trabajadores Extranjeros con Obligación de Retorno

        public Boolean TrabajadoresExtranjerosObligacionRetorno { get; set; }

        #endregion

        #region Trabajadores Extranjeros Contingentes
        [Clonable]
        public virtual TipoTrabajadoresExtrangerosContingentes TrabajadoresExtranjerosContingentes { get; set; }
        #endregion

        #region Nombre de la obra
        public string NombreObra { get; set; }
        #endregion

        #region Dirección de la obra
        public string DireccionObra { get; set; }
        #endregion

        #region Menor30
        public Boolean Menor30OMayor30YDiscapacitadoHijoDeAutonomo { get; set; }
        #endregion

        #region TipodeEmbarcacion

        public T81Enum? TipoEmbarcacion { get; set; }
        #endregion

        #region Matricula
        public string Matricula { get; set; }
        #endregion

        #region Categoría Profesional Artística
        public virtual CategoriaProfesionalArtista CategoriaProfesionalArtista { get; set; }
        #endregion

        #region Expediente Casia
        public string ExpedienteCASIA { get; set; }

        #endregion

        #region Métodos
        /// <summary>
        /// Returns the substitution cause as a two-digit code, e.g. 5 becomes "05". Null is
        /// returned when no cause is set.
        /// </summary>
        public String GetCodigoCausaSustitucion()
        {
            if (CausaContratoSustitucion != null)
            {
                // Enum values of 88 and above are never given a code; for them the method returns
                // null, the same as when no cause is set.
                if (CausaContratoSustitucion.Value.GetIntValue() < 88)
                {
                    // PadLeft only adds zeros up to two characters, so a single digit gains a
                    // leading zero while any two-digit value below 88 passes through unchanged,
                    // e.g. 42 stays "42".
                    return CausaContratoSustitucion.Value.GetIntValue().ToString().PadLeft(2, '0');
                }
                else
                {
                    return null;
                }
            }
            else
                return null;

        }

        /// <summary>
        /// The code is the enum's ordinal plus one, so the enum declaration order must match the
        /// official numbering: ordinal 0 gives "1".
        /// </summary>
        public String GetCodigoTipoCausaCambioPuestoTrabajo()
        {
            // The cast takes the enum's underlying integer, so a member whose value is 2 is filed
            // as "3".
            if (CausaCambioPuestoTrabajo != null)
                return ((int)CausaCambioPuestoTrabajo.Value + 1).ToString();
            else
                return null;
        }

        /// <summary>
        /// Unlike the sibling helpers, this returns an empty string rather than null when no
        /// relation type is set; callers may depend on that.
        /// </summary>
        public String GetTipoRelacionLaboral()
        {
            // The explicit cast from the nullable would throw on null, which is why the null test
            // comes first.
            if (TipoRelacionLaboral != null)
                return ((T52Enum)TipoRelacionLaboral).GetValueAttribute();
            return string.Empty;
        }

        /// <summary>
        /// Returns null when no relation is set; otherwise the code is the value attribute of the
        /// referenced entry's Value.
        /// </summary>
        public String GetCodigoRelacionParentescoEmpresario()
        {
            if (RelacionParentescoEmpresario != null)
                return RelacionParentescoEmpresario.Value.GetValueAttribute();
            return null;
        }

        /// <summary>
        /// No guard here, unlike the reference-based helpers: an unset nullable goes straight to
        /// GetValueAttribute.
        /// </summary>
        public String GetCodigoCondicionDesempleo()
        {
            return SituacionDesempleoContratacion.GetValueAttribute();
        }

        /// <summary>
        /// Same pattern as GetCodigoCondicionDesempleo: the nullable enum goes to GetValueAttribute
        /// with no null test.
        /// </summary>
        public String GetCodigoBeneficiarioSistemaNacionalGarantiaJuvenil()
        {
            return BeneficiarioSistemaNacionalGarantiaJuvenil.GetValueAttribute();
        }

        /// <summary>
        /// Returns null when the reference is missing; otherwise the value attribute of its Value.
        /// </summary>
        public String GetCodigoTrabajadorEnSituacionExclusionsocial()
        {
            if (TrabajadorEnSituacionExclusionsocial != null)
                return TrabajadorEnSituacionExclusionsocial.Value.GetValueAttribute();
            return null;
        }

        /// <summary>
        /// Follows the same null-then-attribute pattern as the exclusion-social helper.
        /// </summary>
        public String GetCodigoMujerReincorporada()
        {
            if (MujerReincorporada != null)
                return MujerReincorporada.Value.GetValueAttribute();
            return null;
        }

        /// <summary>
        /// Returns 1 for monthly contribution and 2 for contribution by actual working days. It
        /// returns 0 when nothing is set or for any other type.
        /// </summary>
        public int GetCodigoTipoDeCotizacionTrabajador()
        {
            if(TipoDeCotizacionTrabajador != null)
            {
                // Each member is compared explicitly rather than cast, so reordering this enum
                // does not change the 1 and 2 returned.
                if (TipoDeCotizacionTrabajador.Value == Maestros.TipoCotizacionTrabajadorEnum.CotizacionMensual)
                    return 1;
                if (TipoDeCotizacionTrabajador.Value == Maestros.TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales)
                    return 2;
            }
            // Reached for a missing reference and for any member other than the two mapped ones,
            // so 0 covers both cases.
            return 0;
        }

        /// <summary>
        /// Derived from the enum ordinal plus one, so reordering the enum changes the filed code.
        /// </summary>
        public string GetCodigoTrabajadorExcedenteSectorIndustrial()
        {
            if (TrabajadorExcedenteSectorIndustrial != null)
                return ((int)TrabajadorExcedenteSectorIndustrial.Value + 1).ToString();
            return null;
        }

        /// <summary>
        /// Returns null when no reduction is set. When the entity exists but its Value is null, the
        /// result depends on GetValueAttribute's handling of an empty nullable.
        /// </summary>
        public string GetCodigoTipoReduccionJornada()
        {
            // The reference's Value is a nullable TipoReduccionJornadaEnum, so GetValueAttribute
            // receives a nullable here even though the reference itself was checked.
            if(TipoReduccionJornada != null)
                return TipoReduccionJornada.Value.GetValueAttribute();
            return null;
        }

        /// <summary>
        /// Ordinal plus one again: the first enum member maps to "1".
        /// </summary>
        public string GetCodigoTipoSubcontratacionCesion()
        {
            if (TipoSubcontratacionCesion != null)
                return ((int)TipoSubcontratacionCesion.Value + 1).ToString();
            return null;
        }


        #endregion

        #region Indicativo de la coincidencia con el inicio de una anualidad de cotización de tal forma que se aplique el coeficiente de tiempo parcial anual mínimo normalizado en su contrato de trabajo 
        /// <summary>
        /// A stored flag with no logic in this class; the bonus check below does not read it.
        /// </summary>
        public Boolean IndicativoPlanTransformacionRecuperacionResiliencia { get; set; }
        #endregion
        #region Validación Indicativo PTRR 
        /// <summary>
        /// True only for the listed reduction causes: force majeure, care of a disabled person or
        /// relative, co-responsibility for an infant, gender violence and care of a seriously ill
        /// minor. It is false when no reduction or no type is set.
        /// </summary>
        public bool AplicaBonificacionCoeficienteMinimoJornadaPorTipoReduccionJornada()
        {
            if(this.TipoReduccionJornada != null)
            {
                // Value is a nullable enum, so it is checked before .Value.Value is read, which
                // would otherwise throw.
                if (this.TipoReduccionJornada.Value!= null)
                {
                    // Each comparison re-reads the reference's Value, and all six are joined by
                    // OR, so any one match gives true.
                    if(this.TipoReduccionJornada.Value.Value == TipoReduccionJornadaEnum.Cuidadodemenor
                        || this.TipoReduccionJornada.Value.Value == TipoReduccionJornadaEnum.Cuidadodediscapacitado
                        || this.TipoReduccionJornada.Value.Value == TipoReduccionJornadaEnum.Cuidadodefamiliar
                        || this.TipoReduccionJornada.Value.Value == TipoReduccionJornadaEnum.CorresponsabilidadLactante
                        || this.TipoReduccionJornada.Value.Value == TipoReduccionJornadaEnum.Violenciadegenero
                        || this.TipoReduccionJornada.Value.Value == TipoReduccionJornadaEnum.CuidadodemenorporenfermedadgraveOtrareduccion)
                    {
                        return true;
                    }
                }
            }
            // Covers three cases alike: a missing reference, a reference whose Value is null, and
            // any reduction type outside the six listed.
            return false;
        }
        #endregion
    }
}
