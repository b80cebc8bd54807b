/*
 * Turns the taxable indemnity amount into a payroll concept. If the calculation includes a
 * settlement, the amount is CalculoFiniquito's ImporteIndemnizacionTributable, or zero when there
 * is no CalculoFiniquito. Otherwise the amount is worked out from the worker's variations for
 * OtrasIndemnizaciones. The concept is excluded from salary reduction. The line description comes
 * from the base GetDescripcion, which is given the calculation as well as the concept.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Infraestructure.Utils;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    internal class OtrasIndemnizacionConceptoCalculator : ConceptoSalarialCalculator
    {
        internal OtrasIndemnizacionConceptoCalculator(ConceptoSalarial concepto)
            : base(concepto)
        {
            // The flag is set in the constructor, so every instance of this calculator is excluded
            // from salary reduction.
            this.ExcluidoReduccionSalarial = true;
        }
        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            decimal cantidad = decimal.Zero;

            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            var calculoNomina = calculo as CalculoNominaBase;

            // A calculation flagged with a settlement but with no CalculoFiniquito object leaves
            // the amount at zero.
            if (calculoNomina.HasFiniquito)
            {
                if (calculoNomina.CalculoFiniquito != null)
                {
                    cantidad = calculoNomina.CalculoFiniquito.ImporteIndemnizacionTributable;
                }
            }
            else
            {
                cantidad = calculoNomina.CalcularImporteIndemnizacionByVariacion(ConceptosNominaEnum.OtrasIndemnizaciones);
            }

            return cantidad;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            decimal importe = this.CalcularImporte(calculo);

            // The quantity is one, so the unit price and the total are both the computed amount.
            return Ralrolio.Evolution.Laboral.Domain.Factories.Nominas.NominasFactory.CrearConceptoSalarialNomina(concepto.Codigo.ToString(),
                this.GetDescripcion(concepto, calculo), decimal.One, importe, importe, decimal.Zero, false, concepto.EsHoraExtra());
        }
    }
}
