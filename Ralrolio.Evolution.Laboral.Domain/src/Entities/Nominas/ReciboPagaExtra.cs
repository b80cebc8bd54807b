/*
 * Extends Sueldo for a receipt tied to a paga code and a Nomina, recomputing totals from its
 * salary concepts and mapping the code to related concept codes. Actualizar and the two concept
 * queries look through each top-level salary concept to its ConceptosAsociados when it has any. In
 * the sums, those associated concepts replace their parent. The static lookups turn codes 131 to
 * 137 into the int value of a ConceptosNominaEnum member as a string and return an empty string
 * for anything else. Their instance forms apply them to CodigoPagaExtra.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using FluentValidation;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class ReciboPagaExtra : Sueldo
    {

        #region Identificadores

        /// <summary>
        /// Marked Clonable and DomainSignature. The internal setter limits assignment to this
        /// assembly.
        /// </summary>
        [Clonable]
        [DomainSignature]
        public string CodigoPagaExtra { get; internal set; }
        #endregion

        #region Propiedades
        
        /// <summary>
        /// Nullable, so an unset day count stays distinct from zero.
        /// </summary>
        public decimal? NumeroDias { get; set; }
        #endregion

        #region Relaciones

        public Nomina Nomina { get; set; }
        #endregion

        #region Métodos

        /// <summary>
        /// Rejects null with ArgumentNullException and returns this instance so the call can be
        /// chained.
        /// </summary>
        public ReciboPagaExtra WithNomina(Nomina nomina)
        {
            if (nomina == null)
            {
                throw new ArgumentNullException("nomina");
            }
            Nomina = nomina;
            return this;
        }

        /// <summary>
        /// The totals are reset to zero first, so repeated calls do not accumulate. When a salary
        /// concept has associated concepts, only those of type ConceptoSalarialNomina are summed
        /// and the parent's own amounts are ignored; otherwise the parent itself is summed. For
        /// example, associates with Devengo 500 and with Deduccion 80 on a deduction give
        /// TotalDevengos 500, TotalDeducciones 80 and LiquidoPercibir 420.
        /// </summary>
        public override void Actualizar()
        {
            TotalDevengos = 0.0M;
            TotalDeducciones = 0.0M;
            LiquidoPercibir = 0.0M;

            // With no salary concepts, all three totals stay zero. ConceptosSalariales builds a
            // new list on each access, so this check and the loop each walk their own list.
            if (ConceptosSalariales != null && ConceptosSalariales.Count > 0)
            {
                foreach (ConceptoSalarialNomina cs in ConceptosSalariales)
                {
                    if (cs != null)
                    {
                        if (cs.ConceptosAsociados != null && cs.ConceptosAsociados.Count > 0)
                        {
                            foreach (ConceptoSalarialNomina asoc in cs.ConceptosAsociados.OfType<ConceptoSalarialNomina>())
                            {
                                // Zero rows are skipped only for earnings. Deductions are summed
                                // regardless, which adds nothing when both amounts are zero.
                                if (asoc.Devengo != 0.0M || asoc.Deduccion != 0.0M)
                                {
                                    if (!asoc.EsDeduccion)
                                    {
                                        TotalDevengos += -1 * asoc.Deduccion + asoc.Devengo;
                                    }
                                }
                                if (asoc.EsDeduccion)
                                {
                                    TotalDeducciones += asoc.Deduccion - asoc.Devengo;
                                }
                            }
                        }
                        else
                        {

                            if (cs.Devengo != 0.0M || cs.Deduccion != 0.0M)
                            {
                                if (!cs.EsDeduccion)
                                {
                                    TotalDevengos += -1 * cs.Deduccion + cs.Devengo;
                                }
                            }
                            if (cs.EsDeduccion)
                            {
                                TotalDeducciones += cs.Deduccion - cs.Devengo;
                            }
                        }
                    }
                }

                LiquidoPercibir = TotalDevengos - TotalDeducciones;
            }
        }

        /// <summary>
        /// Same filter as in ReciboFiniquito: a new list of the ConceptoSalarialNomina items in
        /// Conceptos on each read, and an empty list when Conceptos is null.
        /// </summary>
        public IList<ConceptoSalarialNomina> ConceptosSalariales
        {
            get
            {
                var conceptosSalariales = new List<ConceptoSalarialNomina>();
                if (Conceptos == null)
                {
                    return conceptosSalariales;
                }
                foreach (Concepto entity in Conceptos)
                {
                    var current = entity as ConceptoSalarialNomina;
                    if (current != null)
                    {
                        conceptosSalariales.Add(current);
                    }
                }
                return conceptosSalariales;
            }
        }

        public string GetCodigoConceptoDtoIRPF()
        {
            return GetCodigoConceptoDtoIRPF(CodigoPagaExtra); 
        }

        /// <summary>
        /// For example, "132" returns the int value of DeduccionIRPFPagaNavidadTrabajador as a
        /// string. Null, empty or any code outside 131 to 137 returns an empty string, which
        /// callers must check for.
        /// </summary>
        public static string GetCodigoConceptoDtoIRPF(string codigoPaga)
        {
            if (!string.IsNullOrEmpty(codigoPaga))
            {
                switch (codigoPaga)
                {
                    case "131":
                        return ConceptosNominaEnum.DeduccionIRPFPagaVeranoTrabajador.GetIntValue().ToString();
                    case "132":
                        return ConceptosNominaEnum.DeduccionIRPFPagaNavidadTrabajador.GetIntValue().ToString();
                    case "133":
                        return ConceptosNominaEnum.DeduccionIRPFPagaBeneficiosActualTrabajador.GetIntValue().ToString();
                    case "134":
                        return ConceptosNominaEnum.DeduccionIRPFPagaBeneficiosAnteriorTrabajador.GetIntValue().ToString();
                    case "135":
                        return ConceptosNominaEnum.DeduccionIRPFPagaEspecial1Trabajador.GetIntValue().ToString();
                    case "136":
                        return ConceptosNominaEnum.DeduccionIRPFPagaEspecial2Trabajador.GetIntValue().ToString();
                    case "137":
                        return ConceptosNominaEnum.DeduccionIRPFPagaEspecial3Trabajador.GetIntValue().ToString();
                }
            }
            return "";
        }

        public string GetCodigoConceptoDtoPagaExtra()
        {
            return GetCodigoConceptoDtoPagaExtra(CodigoPagaExtra);
        }

        /// <summary>
        /// Uses the same code range and empty-string fallback as GetCodigoConceptoDtoIRPF, but maps
        /// to the Descuento members, so "131" gives DescuentoPagaVerano and "133" gives
        /// DescuentoPaga1.
        /// </summary>
        public static string GetCodigoConceptoDtoPagaExtra(string codigoPaga)
        {
            if (!string.IsNullOrEmpty(codigoPaga))
            {
                switch (codigoPaga)
                {
                    case "131":
                        return ConceptosNominaEnum.DescuentoPagaVerano.GetIntValue().ToString();
                    case "132":
                        return ConceptosNominaEnum.DescuentoPagaNavidad.GetIntValue().ToString();
                    case "133":
                        return ConceptosNominaEnum.DescuentoPaga1.GetIntValue().ToString();
                    case "134":
                        return ConceptosNominaEnum.DescuentoPaga2.GetIntValue().ToString();
                    case "135":
                        return ConceptosNominaEnum.DescuentoPaga3.GetIntValue().ToString();
                    case "136":
                        return ConceptosNominaEnum.DescuentoPaga4.GetIntValue().ToString();
                    case "137":
                        return ConceptosNominaEnum.DescuentoPaga5.GetIntValue().ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Only associated concepts are searched, so a top-level salary concept without associates
        /// is never returned even if IsPlanPension would accept it. Returns an empty list, not
        /// null, when nothing matches or Conceptos is unset.
        /// </summary>
        public override IList<ConceptoSalarialNomina> GetConceptosPlanPension() 
        {
            IList<ConceptoSalarialNomina> conceptosPP = new List<ConceptoSalarialNomina>();

            if (Conceptos != null)
            {
                IList<ConceptoSalarialNomina> conceptosSalariales = Conceptos.OfType<ConceptoSalarialNomina>().ToList();
                if (conceptosSalariales != null && conceptosSalariales.Count > 0)
                {
                    foreach (ConceptoSalarialNomina cs in conceptosSalariales)
                    {
                        if (cs.ConceptosAsociados != null && cs.ConceptosAsociados.Count > 0)
                        {
                            foreach (ConceptoSalarialNomina asoc in cs.ConceptosAsociados.OfType<ConceptoSalarialNomina>().ToList())
                            {
                                if (IsPlanPension(asoc))
                                {
                                    conceptosPP.Add(asoc);
                                }
                            }
                        }
                    }
                }
            }
            return conceptosPP;
        }



        /// <summary>
        /// Uses the same traversal as GetConceptosPlanPension, keeping associated concepts that
        /// PagoValoresEnEspecieNoTributan accepts and IsPlanPension rejects. Top-level concepts
        /// without associates are never included, and the result is empty rather than null when
        /// there is no match.
        /// </summary>
        public override IList<ConceptoSalarialNomina> GetConceptosValoresEnEspecieNoTributanNoPlanPension()
        {
            IList<ConceptoSalarialNomina> conceptosSalariales = Conceptos != null ? Conceptos.OfType<ConceptoSalarialNomina>().ToList() : null;
            IList<ConceptoSalarialNomina> conceptosVEENT = new List<ConceptoSalarialNomina>();
            if (conceptosSalariales != null && conceptosSalariales.Count > 0)
            {
                foreach (ConceptoSalarialNomina cs in conceptosSalariales )
                {
                    if (cs.ConceptosAsociados != null && cs.ConceptosAsociados.Count > 0)
                    {
                        foreach (ConceptoSalarialNomina asoc in cs.ConceptosAsociados.OfType<ConceptoSalarialNomina>().ToList())
                        {
                            if (PagoValoresEnEspecieNoTributan(asoc) && !IsPlanPension(asoc))
                            {
                                conceptosVEENT.Add(asoc);
                            }
                        }
                    }
                }
            }
            return conceptosVEENT;

        }

        #endregion
    }
}
