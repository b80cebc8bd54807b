/*
 * Atraso holds arrears paid in a payroll. It is a Sueldo subtype that carries its own arrears
 * amounts and recomputes its totals from the inherited Conceptos collection. The two list
 * properties filter that collection by concept subtype. Actualizar reads the salary list to set
 * TotalDevengos, TotalDeducciones and LiquidoPercibir, so it only gives meaningful totals once the
 * concepts are in place.
 */
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    /// <summary>
    /// Atrasos que se abonaran en una nomina
    /// </summary>
    public class Atraso : Sueldo
    {

        public decimal BrutoCotizableAtraso { get; set; }

        public decimal ImporteProrrataAtraso { get; set; }
        public decimal HorasExtraAtraso { get; set; }
        public decimal HorasExtraEstructuralesAtraso { get; set; }
        public decimal RetribucionEspecieAtraso { get; set; }
        public decimal BrutoNoCotizableAtraso { get; set; }

        /// <summary>
        /// Built anew on every read from Conceptos, keeping only ConceptoSalarialNomina items in
        /// their original order. Adding to or removing from the returned list leaves Conceptos
        /// unchanged, and a null Conceptos yields an empty list.
        /// </summary>
        public IList<ConceptoSalarialNomina> ConceptosSalariales
        {
            get
            {
                IList<ConceptoSalarialNomina> conceptosSalariales = new List<ConceptoSalarialNomina>();
                if (Conceptos != null)
                {
                    foreach (Concepto concepto in Conceptos)
                    {
                        if (concepto is ConceptoSalarialNomina)
                        {
                            conceptosSalariales.Add((ConceptoSalarialNomina)concepto);
                        }
                    }
                }
                return conceptosSalariales;
            }
        }

        /// <summary>
        /// Filters the same way as ConceptosSalariales, but keeps ConceptoAportacionEmpresa items;
        /// it also returns a fresh list on each read.
        /// </summary>
        public IList<ConceptoAportacionEmpresa> AportacionesEmpresa
        {
            get
            {
                IList<ConceptoAportacionEmpresa> aportacionesEmpresa = new List<ConceptoAportacionEmpresa>();
                if (Conceptos != null)
                {
                    foreach (Concepto concepto in Conceptos)
                    {
                        if (concepto is ConceptoAportacionEmpresa)
                        {
                            aportacionesEmpresa.Add((ConceptoAportacionEmpresa)concepto);
                        }
                    }
                }
                return aportacionesEmpresa;
            }
        }


        public override void Actualizar()
        {
            // A non-deduction concept counts as Devengo minus Deduccion, so one with Devengo 100
            // and Deduccion 20 adds 80. Concepts with both amounts at zero are skipped.
            TotalDevengos = ConceptosSalariales.Where(x => (x.Devengo != decimal.Zero || x.Deduccion != decimal.Zero) && !x.EsDeduccion)
                                             .Sum(x => decimal.MinusOne * x.Deduccion + x.Devengo);
            // Deduction concepts count the other way, Deduccion minus Devengo. Deduccion 30 with
            // Devengo 0 adds 30, which with the 80 above gives LiquidoPercibir 80 - 30 = 50.
            TotalDeducciones = ConceptosSalariales.Where(x => x.EsDeduccion)
                                                .Sum(x => x.Deduccion - x.Devengo);
            LiquidoPercibir = TotalDevengos - TotalDeducciones;
        }

    }
}
