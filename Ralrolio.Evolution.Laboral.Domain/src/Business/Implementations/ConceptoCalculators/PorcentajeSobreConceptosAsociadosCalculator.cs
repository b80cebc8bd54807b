/*
 * Computes a concept as a percentage (ImporteInformado) of the signed sum of its associated
 * concepts. Each associated concept is first resolved against the calculation's salary and
 * informative concepts. Its calculator is then obtained from ConceptoCalculatorFactory and its
 * amount computed, with discount concepts subtracted. The proration path works the same way but
 * uses each calculator's CalcularImporteConceptoPagasFiniquitos. For holidays it also leaves out
 * the associated concepts that holiday days do not affect.
 */
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    /// <summary>
    /// Calculadora del tipo PorcentajeSobreConceptosAsociados
    /// </summary>
    internal class PorcentajeSobreConceptosAsociadosCalculator : ConceptoSalarialTrabajadorCalculator
    {
        internal PorcentajeSobreConceptosAsociadosCalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto)
        {
        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            decimal importeConceptosAsociados = 0;

            // Associated concepts with no original in calculo.ConceptosSalarialesEInformativos are
            // skipped. An empty or fully unmatched list therefore gives 0.
            foreach (var conceptoAsociado in this.concepto.ConceptosAsociados)
            {
                var conceptoOriginal = conceptoAsociado.GetConceptoOriginal(calculo.ConceptosSalarialesEInformativos);
                if (conceptoOriginal != null)
                {
                    var calculadora = ConceptoCalculatorFactory.ObtenerCalculador(conceptoOriginal);
                    var importeConceptoOriginal = calculadora.CalcularImporte(calculo);

                    // Discount concepts enter with their sign flipped. For example, an earning of
                    // 1000 and a discount of 200 sum to 800.
                    importeConceptoOriginal = conceptoOriginal.EsDescuentoTrabajadorOrCentro ? importeConceptoOriginal*-1 : importeConceptoOriginal;
                    importeConceptosAsociados += importeConceptoOriginal;
                }
            }

            // ImporteInformado is a percentage: a sum of 800 with 10 gives 800 * 0.1 = 80. Unlike
            // the other calculators, this result is not rounded.
            return importeConceptosAsociados * (this.concepto.ImporteInformado / 100);
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            var importe = this.CalcularImporte(calculo);
            // Passes the percentage as the first figure, and the computed amount as both the
            // second and the third value.
            return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                this.concepto.ConceptoSalarialMaestro.Descripcion, this.concepto.ImporteInformado, importe, importe, 0, true, this.concepto.EsHoraExtra(), claveCalculo: this.concepto.ClaveCalculo);
        }

        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null,
            bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            decimal importeConceptosAsociados = 0;

            //Para el caso de las vacaciones, los conceptos asociados que no se ven afectados por los días de vacaciones, no se prorratean.
            var conceptosAsociados = this.concepto.ConceptosAsociados;
            if (vacaciones)
            {
                // Except drops these items using the default equality of the elements. Because the
                // result is assigned to a local list, this.concepto.ConceptosAsociados itself is
                // left untouched.
                var conceptosAsociadosNoAfectados = ObtenerConceptosAsociadosNoAfectadosDiasVacaciones();

                conceptosAsociados =
                    conceptosAsociados.Except(conceptosAsociadosNoAfectados).ToList();
            }

            foreach (var conceptoAsociado in conceptosAsociados)
            {
                var conceptoOriginal = conceptoAsociado.GetConceptoOriginal(calculo.ConceptosSalarialesEInformativos);
                if (conceptoOriginal != null)
                {
                    var calculadora = ConceptoCalculatorFactory.ObtenerCalculador(conceptoOriginal);
                    // Every flag and dias are forwarded unchanged, but diaGarantia is not: null is
                    // passed in its place.
                    var importeConceptoOriginal = calculadora.CalcularImporteConceptoPagasFiniquitos(calculo, dias,
                        finiquito, vacaciones, pagaExtra, garantia, null);

                    importeConceptoOriginal = conceptoOriginal.EsDescuentoTrabajadorOrCentro ? importeConceptoOriginal*-1 : importeConceptoOriginal;
                    importeConceptosAsociados += importeConceptoOriginal;
                }
            }

            // The same percentage is applied to the prorated signed sum, again without rounding.
            return importeConceptosAsociados * (this.concepto.ImporteInformado / 100);
        }
    }
}
