/*
 * Models a contribution bonus as a validatable entity whose integer Codigo is its domain signature
 * and also drives two hard-coded exemption classifications. AddLineaBonificacion appends lines to
 * LineasBonificacion while keeping each Linea number unique, and it still works if the list was
 * set to null. ConceptosABonificar turns the Bonif contingency flags into a new list of payroll
 * concepts. If no flag is set, it falls back to all company-side concepts. If
 * BonifAccidenteYEnfermedad accompanies another flag, it adds the IT and IMS concepts. Validation
 * hands the bonus to a new BonificacionValidation on each call, either with all rules or with one
 * named rule set.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using System.Linq;
using System.Collections;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Social security contribution bonus, keyed by Codigo, with numbered lines and flags selecting
    /// which payroll concepts it reduces.
    /// </summary>
    public class Bonificacion : ValidatableEntity
    {
        /// <summary>
        /// Protected internal, so only code in this assembly or a derived type can construct a
        /// bonus.
        /// </summary>
        protected internal Bonificacion()
        {
            // The list starts empty so lines can be added straight after construction.
            LineasBonificacion = new List<BonificacionLinea>();
        }

        /// <summary>
        /// Identifies the bonus for equality, and ExoneracionCuotasTotal and
        /// ExoneracionCuotasMenor100 test it against fixed values.
        /// </summary>
        [DomainSignature]
        public Int32 Codigo { get; set; }

        public String Descripcion { get; set; }

        public String DescripcionOriginal { get; set; }

        public String RealDecreto { get; set; }

        public String Observaciones { get; set; }

        /// <summary>
        /// Must be non-null for AplicaContingenciasComunesExceptoIT to return true.
        /// </summary>
        public virtual BonificacionTipo Tipo { get; set; }

        /// <summary>
        /// AplicaContingenciasComunesExceptoIT compares this with the exact string "17", so values
        /// such as " 17" do not match.
        /// </summary>
        public String ClaveDeduccion { get; set; }

        public String CodigoTipo { get; set; }

        public String CodigoPorcentajeImporte { get; set; }

        public virtual BonificacionImporte PorcentajeImporte { get; set; }

        public virtual ColectivoIncentivado ColectivoIncentivado { get; set; }

        public String CodigoColectInc { get; set; }

        public virtual SituacionAplicacion SituacionAplicacion { get; set; }

        /// <summary>
        /// The setter is public and the property is virtual, so the list can be replaced, even by
        /// null; AddLineaBonificacion copes with both.
        /// </summary>
        public virtual IList<BonificacionLinea> LineasBonificacion { get; set; }

        public DateTime? VigenteDesde { get; set; }

        public DateTime? VigenteHasta { get; set; }

        #region Datos de la bonificacion

        /// <summary>
        /// True only for the listed codes, which exempt contributions in full.
        /// </summary>
        public bool ExoneracionCuotasTotal
        {
            get
            {
                // For example, 437 gives true here and false in ExoneracionCuotasMenor100, because
                // the two code lists share no value.
                return Codigo == 435 || Codigo == 437 || Codigo == 459 || Codigo == 461 || Codigo == 481 || Codigo == 483 || Codigo == 561;
            }
        }

        /// <summary>
        /// Codes giving a partial exemption; the ranges are inclusive, so 439 and 446 both count,
        /// while 491 is not included.
        /// </summary>
        public bool ExoneracionCuotasMenor100
        {
            get
            {
                // Together with the full list, this covers every code from 435 to 490 and from 492
                // to 495, plus 561 and 562; for example, 460 is partial, 459 and 461 are full, and
                // 491 is neither.
                return Codigo == 436 || Codigo == 438 ||
                    (Codigo >= 439 && Codigo <= 446) ||
                    (Codigo >= 447 && Codigo <= 458) || Codigo == 460 ||
                    (Codigo >= 462 && Codigo <= 480) || Codigo == 482 ||
                    (Codigo >= 484 && Codigo <= 490) || (Codigo >= 492 && Codigo <= 495) || Codigo == 562;
            }
        }

        /// <summary>
        /// True for any code in either the full or the partial exemption list.
        /// </summary>
        public bool ExoneracionCuotas { get { return ExoneracionCuotasTotal || ExoneracionCuotasMenor100; } }

        public Decimal? CoeficienteMinimoJornada { get; set; }

        public Int32 BonifMujer { get; set; }

        public Int32 Bonif1erTrabajador { get; set; }

        /// <summary>
        /// ConceptosABonificar reads this only after some other contingency flag has already added
        /// a concept, and then it adds the company IT and IMS concepts.
        /// </summary>
        public Boolean BonifAccidenteYEnfermedad { get; set; }

        public Boolean BonifContingComunIT { get; set; }

        public Boolean BonifTiempoParcial { get; set; }

        public Boolean BonifContingComunEmpresa { get; set; }

        public Boolean BonifContingComunTrabajador { get; set; }

        public Boolean BonifContingDesempleoEmpresa { get; set; }

        public Boolean BonifContingDesempleoTrabajador { get; set; }

        public Boolean BonifContingFPEmpresa { get; set; }

        public Boolean BonifContingFPTrabajador { get; set; }

        public Boolean BonifContingFGarSalEmpresa { get; set; }

        public Boolean BonifContingFGarSalTrabajador { get; set; }

        public Boolean BonifContingHExtraEmpresa { get; set; }

        public Boolean BonifContingHExtraTrabajador { get; set; }
        /// <summary>
        /// Each of these flags maps to one structural overtime concept in ConceptosABonificar; the
        /// company concept also appears in the default list used when no flag is set.
        /// </summary>
        public Boolean BonifContingHExtraEstrucEmpresa { get; set; }
        public Boolean BonifContingHExtraEstrucTrabajador { get; set; }

        #region Indicador de Sexo
        public Boolean ContratacionIndefinida { get; set; }

        public Boolean TransformacionTempoAIndef { get; set; }

        public Boolean Temporales { get; set; }

        public Boolean TemporalesFormativos { get; set; }

        public Boolean TemporalesInterinidad { get; set; }

        public Boolean MantenimientoContratacion { get; set; }

        public Boolean EmpleoJoven { get; set; }

        public Boolean Desempleados { get; set; }

        public Boolean SistemaNacionalGarantiaJuvenil { get; set; }

        public Boolean Hombres { get; set; }

        public Boolean Mujeres { get; set; }

        public Boolean Discapacitados { get; set; }

        public Boolean ExclusionSocial { get; set; }

        public Boolean VictimasVidencia { get; set; }

        public Boolean Agrarios { get; set; }

        public Boolean Autonomos { get; set; }

        public Boolean EmpleadosHogar { get; set; }

        public Boolean SectorActividad { get; set; }

        public Decimal? BaseMensualMaxima { get; set; }

        public Decimal? BaseJornadaRealMaxima { get; set; }

        #endregion

        #endregion

        /// <summary>
        /// Adds a line, rejecting null and any line whose Linea number is already used by a
        /// different line (a different Id, or the new line still unsaved).
        /// </summary>
        public Bonificacion AddLineaBonificacion(BonificacionLinea linea)
        {
            // Checked first so that the lambdas below never dereference a null line.
            if (linea == null)
            {
                throw new ArgumentNullException("linea");
            }
            // The list may be replaced by a null from outside, so it is recreated here before
            // adding.
            if (LineasBonificacion == null)
            {
                LineasBonificacion = new List<BonificacionLinea>();
            }
            // The same line added again is ignored; another line with the same number, or an
            // unsaved line with a used number, throws with a translated message.
            if (LineasBonificacion.ToList().Exists(x => ReferenceEquals(x, linea) ||
                (x.Linea == linea.Linea && x.Id == linea.Id && !linea.IsTransient())))
            {
                // Returning this keeps calls chainable even when nothing was added.
                return this;
            }
            if (LineasBonificacion.ToList().Exists(x => x.Linea == linea.Linea))
            {
                // The translated label is used as a format string, with the clashing Linea number
                // as its argument.
                throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("BonificacionYaContieneLienaX"), linea.Linea));
            }
            else
            {
                LineasBonificacion.Add(linea);
            }

            return this;
        }

        public override InternalValidationResult Validate()
        {
            // Runs every rule of a new BonificacionValidation against this bonus.
            return new BonificacionValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // Only the named rule set is run, through DefaultValidators.
            return DefaultValidators.Validate(new BonificacionValidation(), this, ruleSet);
        }

        /// <summary>
        /// Builds the payroll concepts the bonus applies to from the contingency flags; most flags
        /// add both the normal concept and its unused-holiday variant.
        /// </summary>
        public IEnumerable<ConceptosNominaEnum> ConceptosABonificar
        {
            get
            {
                // A new list is built on each read, so callers can change it without affecting the
                // bonus, and concepts appear in the order the flags are tested.
                var lista = new List<ConceptosNominaEnum>();

                // Example: with BonifContingComunEmpresa and BonifAccidenteYEnfermedad set, the
                // result is the two BCC concepts followed by the four IT and IMS concepts, six in
                // all.
                if (BonifContingComunEmpresa)
                {
                    lista.Add(ConceptosNominaEnum.AportacionBCCEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas);
                }
                if (BonifContingComunTrabajador)
                {
                    lista.Add(ConceptosNominaEnum.DeduccionBCCTrabajador);
                    lista.Add(ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas);
                }
                if (BonifContingDesempleoEmpresa)
                {
                    lista.Add(ConceptosNominaEnum.AportacionDesempleoEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionDesempleoEmpresaVacacionesNoDisfrutadas);
                }
                if (BonifContingDesempleoTrabajador)
                {
                    lista.Add(ConceptosNominaEnum.DeduccionDesempleoTrabajador);
                    lista.Add(ConceptosNominaEnum.DeduccionDesempleoTrabajadorVacacionesNoDisfrutadas);
                }
                if (BonifContingFGarSalEmpresa)
                {
                    lista.Add(ConceptosNominaEnum.AportacionFogasaEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas);
                }
                // The worker-side FOGASA flag and the overtime flags have no unused-holiday
                // variant here.
                if (BonifContingFGarSalTrabajador)
                {
                    lista.Add(ConceptosNominaEnum.DeduccionFogasaTrabajador);
                }
                if (BonifContingHExtraEmpresa)
                {
                    lista.Add(ConceptosNominaEnum.AportacionHorasExtraNormalesEmpresa);
                }
                if (BonifContingHExtraTrabajador)
                {
                    lista.Add(ConceptosNominaEnum.DeduccionHorasExtraNormalesTrabajador);
                }
                if (BonifContingHExtraEstrucEmpresa)
                {
                    lista.Add(ConceptosNominaEnum.AportacionHorasExtraEstructuralesEmpresa);
                }
                if (BonifContingHExtraEstrucTrabajador)
                {
                    lista.Add(ConceptosNominaEnum.DeduccionHorasExtraEstructuralesTrabajador);
                }
                // The worker FP flag is tested before the company FP flag, so its concepts come
                // first in the list.
                if (BonifContingFPTrabajador)
                {
                    lista.Add(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador);
                    lista.Add(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas);
                }
                if (BonifContingFPEmpresa)
                {
                    lista.Add(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas);
                }
                // When no flag is set, every company-side concept is bonified by default,
                // including IT and IMS.
                if (lista.Count == 0)
                {
                    // Fourteen concepts in all; the normal and structural overtime concepts have
                    // no unused-holiday variant, matching the flag branches above.
                    lista.Add(ConceptosNominaEnum.AportacionBCCEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas);
                    lista.Add(ConceptosNominaEnum.AportacionDesempleoEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionDesempleoEmpresaVacacionesNoDisfrutadas);
                    lista.Add(ConceptosNominaEnum.AportacionFogasaEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas);
                    lista.Add(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas);
                    lista.Add(ConceptosNominaEnum.AportacionITEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas);
                    lista.Add(ConceptosNominaEnum.AportacionIMSEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas);
                    lista.Add(ConceptosNominaEnum.AportacionHorasExtraNormalesEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionHorasExtraEstructuralesEmpresa);
                }
                else if (BonifAccidenteYEnfermedad)
                {
                    lista.Add(ConceptosNominaEnum.AportacionITEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas);
                    lista.Add(ConceptosNominaEnum.AportacionIMSEmpresa);
                    lista.Add(ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas);
                }

                return lista;

            }
        }

        /// <summary>
        /// True only when a type is assigned and the deduction key is exactly "17".
        /// </summary>
        internal bool AplicaContingenciasComunesExceptoIT
        {
            get
            {
                // Tipo is checked first; string equality is ordinal and case-sensitive, so a null
                // ClaveDeduccion or "17 " gives false.
                return Tipo != null && ClaveDeduccion == "17";
            }
        }

    }

}
