/*
 * Holds a coded set of salary-concept rules and picks, from a payroll calculation or a list of
 * payroll lines, the concepts that feed an IT guarantee or an extra payment. AddConcepto fills the
 * set with at most one rule per master concept code. Both ObtenerConceptosACalcular overloads walk
 * that set in order, ask Aplica whether each rule's flags cover the requested type, and match the
 * rule to a payroll concept by code. Each matched concept is kept only once.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Infraestructure.Validation;
    using Ralrolio.Evolution.Laboral.Domain.Calculos;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
    using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

    /// <summary>
    /// Entidad que contiene los maestros de la aplicación
    /// </summary>
    [DataContract]
    public class ConceptosPagasGarantias : ValidatableEntity
    {
        /// <summary>
        /// Starting with an empty list lets AddConcepto and both lookups iterate a fresh instance.
        /// </summary>
        protected internal ConceptosPagasGarantias()
        {
            this.Conceptos = new List<ConceptoPagasGarantias>();
        }

        [Clonable]
        [DomainSignature]
        [DataMember]
        public int Codigo { get; set; }

        [DataMember]
        public virtual IList<ConceptoPagasGarantias> Conceptos { get; protected set; }

        public ConceptosPagasGarantias AddConcepto(ConceptoPagasGarantias concepto)
        {
            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            // A data-contract deserializer does not run the constructor, so the list can arrive
            // null.
            if (this.Conceptos == null)
            {
                this.Conceptos = new List<ConceptoPagasGarantias>();
            }

            // A rule with no master concept is silently dropped, and so is one whose master code
            // is already present. Returning this allows chained calls.
            if (concepto != null && concepto.ConceptoSalarial != null && this.Conceptos != null && this.Conceptos.Where(x => x.ConceptoSalarial != null && x.ConceptoSalarial.Codigo == concepto.ConceptoSalarial.Codigo).Count() == 0)
            {
                this.Conceptos.Add(concepto);
            }

            return this;
        }

        public IEnumerable<ConceptoSalarialTrabajador> ObtenerConceptosACalcular(CalculoNominaBase calculo, TipoGarantiaEnum tipoGarantia)
        {
            List<ConceptoSalarialTrabajador> conceptosNominaACalcular = new List<ConceptoSalarialTrabajador>();
            IEnumerable<ConceptoSalarialTrabajador> conceptosNominasTrabajador = calculo.ConceptosSalariales.Where(c => c.ConceptoInformativoTrabajadorOrCentro == false);

            foreach (ConceptoPagasGarantias concepto in this.Conceptos)
            {
                // Here, unlike in AddConcepto, a rule with no master concept is an error. The
                // translated message gets "garantía" for IT guarantees and "paga extra" for any
                // other type.
                if (concepto.ConceptoSalarial == null)
                {
                    throw new InvalidOperationException(string.Format(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("LaXTenerAsociadosConceptosCorrectamente"), tipoGarantia == TipoGarantiaEnum.GarantiaIT ? "garantía" : "paga extra"));
                }

                if (this.Aplica(concepto, tipoGarantia))
                {
                    // For IT guarantees the match must also have a calculation key other than W
                    // and must not be paid in kind, so a concept with no key never matches. Other
                    // types take the first concept with the same master code.
                    ConceptoSalarialTrabajador conceptoNomina = conceptosNominasTrabajador.FirstOrDefault(x => x.ConceptoSalarialMaestro != null &&
                        x.ConceptoSalarialMaestro.Codigo == concepto.ConceptoSalarial.Codigo &&
                        (tipoGarantia == TipoGarantiaEnum.GarantiaIT
                        ? (tipoGarantia == TipoGarantiaEnum.GarantiaIT
                        ? (x.ClaveCalculo.HasValue ? x.ClaveCalculo.Value != ClaveCalculoConceptoSalarial.W && x.PagoEnEspecieTrabajadorOrCentro == false : false)
                        : false) : true));

                    if (conceptoNomina != null && !conceptosNominaACalcular.Contains(conceptoNomina))
                    {
                        conceptosNominaACalcular.Add(conceptoNomina);
                    }
                }
            }

            if (conceptosNominaACalcular != null)
            {
                // Regrouping happens only outside IT guarantees, and only when some selected
                // concept has a BrutoNetoTrabajador of ND, NH or NM.
                if (conceptosNominaACalcular.Any(x => x.BrutoNetoTrabajador != null && (x.BrutoNetoTrabajador.Value == BrutoNetoTrabajador.ND || x.BrutoNetoTrabajador.Value == BrutoNetoTrabajador.NH || x.BrutoNetoTrabajador.Value == BrutoNetoTrabajador.NM)) && tipoGarantia != TipoGarantiaEnum.GarantiaIT)
                {
                    var ret = new List<ConceptoSalarialTrabajador>();
                    var conceptosNoD = conceptosNominaACalcular.Where(x => x.BrutoNetoTrabajador != null);
                    if (conceptosNoD != null && conceptosNoD.Count() > 0)
                    {
                        // Each concept with a BrutoNetoTrabajador value is kept, followed by every
                        // selected concept whose code is not among its associated ones. DistinctBy
                        // then leaves one entry per code. For example, A (ND, associated with B)
                        // plus B and C without a value gives A and C.
                        foreach (var item in conceptosNoD)
                        {
                            ret.Add(item);
                            if (item.ConceptosAsociados != null)
                            {
                                ret.AddRange(conceptosNominaACalcular.Where(x => !item.ConceptosAsociados.Any(y => y.ConceptoSalarialMaestro.Codigo == x.ConceptoSalarialMaestro.Codigo)).ToList());
                            }
                        }

                        conceptosNominaACalcular = ret.DistinctBy(x => x.ConceptoSalarialMaestro.Codigo).ToList();
                    }
                }
            }

            return conceptosNominaACalcular;
        }

        /// <summary>
        /// Codes are compared as text against the master code. For IT, only a missing key or key W
        /// excludes a line; there is no payment-in-kind test and no regrouping.
        /// </summary>
        public IEnumerable<ConceptoSalarialNomina> ObtenerConceptosACalcular(IEnumerable<ConceptoSalarialNomina> conceptos, TipoGarantiaEnum tipoGarantia)
        {
            List<ConceptoSalarialNomina> conceptosNominaACalcular = new List<ConceptoSalarialNomina>();
            foreach (ConceptoPagasGarantias concepto in this.Conceptos)
            {
                if (this.Aplica(concepto, tipoGarantia))
                {
                    ConceptoSalarialNomina conceptoNomina = conceptos.FirstOrDefault(x => x.Codigo == concepto.ConceptoSalarial.Codigo.ToString() && (tipoGarantia == TipoGarantiaEnum.GarantiaIT
                        ? (tipoGarantia == TipoGarantiaEnum.GarantiaIT ? (x.ClaveCalculo.HasValue ? x.ClaveCalculo.Value != ClaveCalculoConceptoSalarial.W : false) : false) : true));
                    if (conceptoNomina != null && !conceptosNominaACalcular.Contains(conceptoNomina))
                    {
                        conceptosNominaACalcular.Add(conceptoNomina);
                    }
                }
            }

            return conceptosNominaACalcular;
        }

        /// <summary>
        /// Extra payments accept either flag, PagasExtra or ProrrataPagasExtra. Any type other than
        /// the two named includes every rule.
        /// </summary>
        private bool Aplica(ConceptoPagasGarantias concepto, TipoGarantiaEnum tipoGarantia)
        {
            switch (tipoGarantia)
            {
                case TipoGarantiaEnum.GarantiaIT:
                    return concepto.GarantiasIT;
                case TipoGarantiaEnum.PagaExtra:
                    return concepto.PagasExtra || concepto.ProrrataPagasExtra;
                default:
                    return true;
            }
        }


        public override InternalValidationResult Validate()
        {
            return new ConceptosPagasGarantiasValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<ConceptosPagasGarantias>(new ConceptosPagasGarantiasValidation(), this, null, ruleSet);
        }
    }
}
