/*
 * Computes a payroll concept as a percentage of the payslip's BCCEnAlta figure, reading the stored
 * Importe as the percent. The concept row is built in DoCrearConcepto, which gets its amount
 * through the inherited CalcularImporte rather than by calling DoCalcularImporte directly.
 */
using System;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    /// <summary>
    /// Calculadora del tipo PorcentajeSobreBaseSS
    /// </summary>
    internal class PorcentajeSobreBaseSeguridadSocialCalculator : ConceptoSalarialTrabajadorCalculator
    {        
        protected internal PorcentajeSobreBaseSeguridadSocialCalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto)
        {
            // Concepts of this type are never reduced by salary reduction.
            this.ExcluidoReduccionSalarial = true;
        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            var importe = this.concepto.Importe; 

            decimal res = 0;
            // With no Nomina on the calculation the amount stays 0. For example, BCCEnAlta 1500
            // and Importe 4 give 1500 × 4 / 100 = 60 before rounding.
            if(calculo.Nomina != null)
                res = (calculo.Nomina.BCCEnAlta.Value * importe) / 100;

            // Rounding is applied once, after the division, so the percentage works on the
            // unrounded product.
            return res.Redondear();
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            var importe = this.CalcularImporte(calculo);            
            // The row records concepto.Importe (the percentage) as its unit figure, the Nomina's
            // BCC as its base (0 with no Nomina) and the computed amount. The base passed here is
            // BCC, while the amount came from BCCEnAlta.
            return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                this.concepto.ConceptoSalarialMaestro.Descripcion, this.concepto.Importe,
                calculo.Nomina != null ? calculo.Nomina.BCC : 0, 
                importe, 0, true, this.concepto.EsHoraExtra(), claveCalculo: this.concepto.ClaveCalculo);
        }

        /// <summary>
        /// No muestra importes
        /// </summary>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null,
            bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            // Concepts of this type add nothing to bonus or settlement proration.
            return 0;
        }
    }
}
