/*
 * Adjusts the worker's salary concepts during a payroll calculation for two kinds of concepts:
 * those paid on account of a collective agreement and those that absorb other supplements. Both
 * treatments load the stored payroll for the same worker and the calculation's own
 * FechaInicio–FechaFin. They cap a concept's current amount by a figure taken from that payroll.
 * They then swap the concept in ConceptosSalariales for a key-W copy marked as a discount and
 * excluded from salary reduction. GetImporteBrutoAtraso supplies the arrears figure as the
 * calculated total minus the stored payroll's positive earnings, while
 * DescontarConceptosACuentaConvenio writes deductions onto arrears lines of a calculated Nomina,
 * and EsCalculoMensualForzado separately decides whether the 30-day calculation is forced.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Este método se encarga del tratamiento de los conceptos a cuenta de convenio. Cuando tiene alguno de estos conceptos, Se compara con la nomina del mismo mes del año anterior para ver si hay conceptos similares, esas cantidades se usan para rellenar el atraso.
        /// </summary>
        private void TratamientoConceptosCtaConvenio(List<ConceptoSalarial> conceptosACtaConvenio)
        {
            // A null or empty list leaves ConceptosSalariales untouched.
            if (conceptosACtaConvenio != null && conceptosACtaConvenio.Count > 0)
            {
            
                //Agrega los conceptos de cta. convenio al trabajador,si no los tuviera y que no sea ninguno de los cálculos.
                foreach (ConceptoSalarial cACtaConvenio in conceptosACtaConvenio)
                {
                    // Matching is by master Codigo; a concept the worker already holds is kept as
                    // is, and a code for which ObtenerConceptoSalarialPorCodigo returns null is
                    // skipped.
                    if (!ConceptosSalariales.Any(x => x.ConceptoSalarialMaestro.Codigo == cACtaConvenio.Codigo))
                    {
                        ConceptoSalarial con = ObtenerConceptoSalarialPorCodigo(cACtaConvenio.Codigo);
                        if (con != null)
                        {
                            // Added with key W and amount 0, so the code takes part in the capping
                            // steps below even when the worker had no value for it.
                            var csTrabajador = TrabajadorFactory.CreateConceptoSalarialTrabajador(con, ClaveCalculoConceptoSalarial.W, 0, null,null);
                            ConceptosSalariales.Add(csTrabajador);
                        }
                    }
                }
              
                //Saca los conceptos que tengan a cta convenio y existan en la nomina anterior para volcarlos.
                if (conceptosACtaConvenio.Any(x => ConceptosSalariales.Any(y => y.ConceptoSalarialMaestro.Codigo == x.Codigo)))
                {
                    // Only codes now present among the worker's concepts are capped; codes that
                    // could not be resolved above drop out here.
                    IList<ConceptoSalarial> conceptosADescontar = conceptosACtaConvenio.Where(x => ConceptosSalariales.Any(y => y.ConceptoSalarialMaestro.Codigo == x.Codigo)).ToList();
                    // The stored payroll is searched by worker and this calculation's own dates,
                    // and only the first match is used; with none, neither the capping nor the
                    // ImporteInformado update below runs.
                    Nomina nominaOriginal = RepositoryFactory.GetAllMatching<Nomina>(NominaSpecification.GetNominasByDateAndTrabajador(Trabajador, this.FechaInicio, this.FechaFin)).FirstOrDefault();
                    if (nominaOriginal != null)
                    {                    
                        foreach (var concepto in conceptosADescontar)
                        {
                            // Nomina lines hold Codigo as text, hence ToString on the master code;
                            // a code missing from the stored payroll leaves the worker's concept
                            // unchanged.
                            ConceptoSalarialNomina conceptoCopiar = nominaOriginal.ConceptosSalariales.Where(x => x.Codigo == concepto.Codigo.ToString()).FirstOrDefault();
                            if (conceptoCopiar != null)
                            {
                                var conceptoAtraso = ConceptosSalariales.Where(x => x.ConceptoSalarialMaestro.Codigo == concepto.Codigo).FirstOrDefault();
                                decimal importeActual = CalcularImporteDelConcepto(conceptoAtraso);
                                decimal importeNomAntigua = conceptoCopiar.Devengo;
                                // Cap at what the stored payroll paid: current 120 against stored
                                // 100 gives 100, while current 80 against 100 keeps 80.
                                if (importeActual >= importeNomAntigua)
                                    importeActual = importeNomAntigua;

                                // A negative current amount skips the swap, so the concept stays
                                // as calculated; zero is still swapped.
                                if (importeActual >= 0)
                                {
                                    // The old concept is removed before the replacement is added
                                    // so the code appears once; CopiarCaracteristicas carries over
                                    // its other settings, then the bruto/neto flag and formula are
                                    // set again from the old concept.
                                    ConceptosSalariales.Remove(conceptoAtraso);
                                    ConceptoSalarialTrabajador conceptoModificado = TrabajadorFactory.CreateConceptoSalarialTrabajador(conceptoAtraso.ConceptoSalarialMaestro, ClaveCalculoConceptoSalarial.W, importeActual, null, conceptoAtraso.Formula).CopiarCaracteristicas(conceptoAtraso, false);
                                    conceptoModificado.BrutoNetoTrabajador = conceptoAtraso.BrutoNetoTrabajador;
                                    conceptoModificado.Formula = conceptoAtraso.Formula;
                                    conceptoModificado.EsDescuentoTrabajador = true;
                                    conceptoModificado.ExcluidoReduccionSalarialTrabajador = true;
                                    ConceptosSalariales.Add(conceptoModificado);
                                }
                            }
                        }

                        // Computed after the swaps above, so the capped amounts already count in
                        // the calculated total.
                        decimal importeBrutoAtraso = GetImporteBrutoAtraso(nominaOriginal);
                        IList<ConceptoSalarialNomina> conceptosSalarialesAtraso = nominaOriginal.ConceptosSalariales.Where(x => conceptosACtaConvenio.Any(y => y.Codigo.ToString() == x.Codigo)).ToList();
                        // Total stored earnings of every agreement code, matched by text code.
                        decimal importeConceptosSalarialesAtraso = conceptosSalarialesAtraso.Sum(x => x.Devengo);
                        
                        // Example: arrears of 300 against 250 of stored agreement earnings passes,
                        // and each worker concept's ImporteInformado is raised to its stored
                        // earning where lower; arrears of 200 leaves them unchanged.
                        if (importeBrutoAtraso >= importeConceptosSalarialesAtraso)
                        {
                            foreach (ConceptoSalarialNomina conceptoAtraso in conceptosSalarialesAtraso)
                            {
                                ConceptoSalarialTrabajador concepto = ConceptosSalariales.Where(x => x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoAtraso.Codigo).FirstOrDefault();
                                if (concepto != null && concepto.ImporteInformado < conceptoAtraso.Devengo)
                                {
                                    concepto.ImporteInformado = conceptoAtraso.Devengo;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Este método se encarga de descontar de los conceptos de la nomina el atraso
        /// </summary>
        private void DescontarConceptosACuentaConvenio(List<ConceptoSalarial> conceptosACtaConvenio, IList<ConceptoSalarialNomina> conceptosSalarialesAtraso, Nomina nominaCalculada)
        {
            // A null or empty list does nothing.
            if (conceptosACtaConvenio != null && conceptosACtaConvenio.Count > 0)
            {
                // This is the stored earnings of the arrears lines passed in, not the result of
                // GetImporteBrutoAtraso.
                decimal importeBrutoAtraso = conceptosSalarialesAtraso.Sum(x => x.Devengo);
                IList<ConceptoSalarialNomina> conceptosSalarialesActual = nominaCalculada.ConceptosSalariales.Where(x => conceptosACtaConvenio.Any(y => y.Codigo.ToString() == x.Codigo)).ToList();
                decimal importeConceptosSalarialesActual = conceptosSalarialesActual.Sum(x => x.Devengo);

                // Example: arrears lines earning 300 against 250 of current agreement earnings let
                // each arrears line's Deduccion rise to at least the matching current earning; if
                // current earnings exceed 300, no deduction is written.
                if (importeBrutoAtraso >= importeConceptosSalarialesActual)
               {
                    foreach (ConceptoSalarialNomina conceptoActual in conceptosSalarialesActual)
                    {
                        // Lines are paired by text Codigo, and the deduction is written onto the
                        // objects inside conceptosSalarialesAtraso, so the caller sees the change.
                        ConceptoSalarialNomina conceptoAtraso = conceptosSalarialesAtraso.Where(x => x.Codigo == conceptoActual.Codigo).FirstOrDefault();
                        if (conceptoAtraso.Deduccion < conceptoActual.Devengo)
                            conceptoAtraso.Deduccion = conceptoActual.Devengo;
                    }
                }
            }
        }

        /// <summary>
        /// Este método se encarga de hacer los descuentos de los complementos de facilidad y absorción si fuera el caso
        /// </summary>
        private void TratamientoConceptosAbsorcion(List<ConceptoSalarial> conceptosAbsorcion)
        {
            // Runs only when the worker holds at least one absorption code.
            if (conceptosAbsorcion != null && conceptosAbsorcion.Count > 0 && conceptosAbsorcion.Any(x => ConceptosSalariales.Any(y => y.ConceptoSalarialMaestro.Codigo == x.Codigo)))
            {
                //el complemento absorbido nunca puede ser negativo
                ConceptoSalarialTrabajador complementoAbsorbido = ConceptosSalariales.Where(x => conceptosAbsorcion.Any(y => y.Codigo == x.ConceptoSalarialMaestro.Codigo)).FirstOrDefault();
                if (complementoAbsorbido != null)
                {
                    Nomina nominaOriginal = RepositoryFactory.GetAllMatching<Nomina>(NominaSpecification.GetNominasByDateAndTrabajador(Trabajador, this.FechaInicio, this.FechaFin)).FirstOrDefault();
                    if (nominaOriginal != null)
                    {
                        decimal importeAbsorbido = CalcularImporteDelConcepto(complementoAbsorbido);
                        // The absorbed concept is excluded from both sides of the arrears so its
                        // own amount does not count toward the limit it is capped by.
                        decimal importeBrutoAtraso = GetImporteBrutoAtraso(nominaOriginal, complementoAbsorbido);

                        // Example: absorbed 200 with arrears 150 becomes 150; with arrears of -40
                        // it becomes -40 and the swap below is skipped.
                        if (importeAbsorbido >= importeBrutoAtraso)
                            importeAbsorbido = importeBrutoAtraso;

                        // Strictly positive, unlike the >= 0 test for agreement concepts, so a
                        // zero result also leaves the concept as calculated.
                        if (importeAbsorbido > 0)
                        {
                            // Replaced as in the agreement case: same master, key W, capped
                            // amount, discount flag and exclusion from salary reduction.
                            ConceptosSalariales.Remove(complementoAbsorbido);
                            ConceptoSalarialTrabajador conceptoModificado = TrabajadorFactory.CreateConceptoSalarialTrabajador(complementoAbsorbido.ConceptoSalarialMaestro, ClaveCalculoConceptoSalarial.W, importeAbsorbido, null, complementoAbsorbido.Formula).CopiarCaracteristicas(complementoAbsorbido, false);
                            conceptoModificado.BrutoNetoTrabajador = complementoAbsorbido.BrutoNetoTrabajador;
                            conceptoModificado.EsDescuentoTrabajador= true;
                            conceptoModificado.ExcluidoReduccionSalarialTrabajador = true;
                            ConceptosSalariales.Add(conceptoModificado);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Este método Suma todos los conceptos del calculado y resta la nomina original
        /// </summary>
        private decimal GetImporteBrutoAtraso(Nomina nominaOriginal, ConceptoSalarialTrabajador conceptoAExcluir = null)
        {
			// Running sum of the worker's current concepts, each valued through
			// CalcularImporteDelConcepto.
			decimal importeTotalCalculado = decimal.Zero;
            // Los conceptos 131 a 137 los tratamos aparte en el caso de la absorcion o en el a cta convenio
            decimal importeConceptosNominaOriginal = nominaOriginal.ConceptosSalariales.Where(x => 
                (conceptoAExcluir == null || 
                x.Codigo != conceptoAExcluir.ConceptoSalarialMaestro.Codigo.ToString()) && 
                x.Codigo!="131" && x.Codigo!="132" && x.Codigo!="133" 
                && x.Codigo!="134" && x.Codigo!="135" && x.Codigo!="136" 
                && x.Codigo!="137" && x.Devengo > 0).Sum(x => x.Devengo);
            // Every current concept counts except one sharing the excluded master code; unlike the
            // stored side, codes 131 to 137 and non-positive amounts are not filtered here.
            foreach (ConceptoSalarialTrabajador conceptoSalarial in ConceptosSalariales)
            {
                if (conceptoAExcluir == null || conceptoSalarial.ConceptoSalarialMaestro.Codigo != conceptoAExcluir.ConceptoSalarialMaestro.Codigo)
                    importeTotalCalculado += CalcularImporteDelConcepto(conceptoSalarial);
            }
            // Example: a calculated 1500 against stored positive earnings of 1200 gives 300; a
            // negative result means the stored payroll paid more than the current calculation.
            return importeTotalCalculado - importeConceptosNominaOriginal;
        }

        /// <summary>
        /// Devuelve si el trabajador tiene que realizarse el cálculo por 30 días
        /// </summary>
        internal bool EsCalculoMensualForzado()
        {
            // Contracts with Tarifa of 7 or less never force it.
            if (this.Ficha.DatosContrato.Tarifa > 7)
            {
                // The order sets precedence: the worker's 30-day setting wins, then the worker's
                // days-of-month setting, and only then the workplace 30-day setting; with none of
                // them, false.
                if (AplicaTrabajadorCalculoPor30Dias())
                    return true;
                else if (AplicaTrabajadorCalculoPorDiasDelMes())
                    return false;
                else if (AplicaCentroCalculoPor30Dias())
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        public Trabajador TrabajadorSustituido { get; set; }
        public decimal? BCCTrabajadorSustituido { get; set; }
        public decimal? BCPTrabajadorSustituido { get; set; }

    }
}
