/*
 * Computes a concept as a percentage (Importe) of the ImporteSMI held in the calculation's
 * PorcentajesCotizacion, rounded, and returns zero when the calculation has no payroll. The
 * payroll line shows the percentage twice, followed by the amount. The proration path reuses the
 * same rounded amount, multiplying it by 12 for settlements and dividing it by the given days
 * otherwise.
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
    /// Calculadora del tipo PorcentajeSobreSMI
    /// </summary>
    internal class PorcentajeSobreSMICalculator : ConceptoSalarialTrabajadorCalculator
    {        
        protected internal PorcentajeSobreSMICalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto)
        {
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

            var porcentajeSmi = this.concepto.Importe;
            decimal res = 0;
            // Without a Nomina, res stays 0. When there is one, the calculation is cast to
            // CalculoNominaBase to reach PorcentajesCotizacion.
            if(calculo.Nomina != null)
                res = ((calculo as CalculoNominaBase).PorcentajesCotizacion.ImporteSMI * porcentajeSmi) / 100;

            return res.Redondear();
        }

        /// <summary>
        /// Crea un concepto a guardar en la nómina para el tipo de cálculo <see cref="TipoCalculoConceptoSalarial.PorcentajeSobreSMI"/>
        /// </summary>
        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            var importe = this.CalcularImporte(calculo);
            // Importe is passed in both the first and the second figure position.
            return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                this.concepto.ConceptoSalarialMaestro.Descripcion, this.concepto.Importe, this.concepto.Importe, importe, 0, true, 
                this.concepto.EsHoraExtra(), claveCalculo: this.concepto.ClaveCalculo);
        }

        /// <summary>
        /// Realiza el cálculo de importe del concepto para el caso de los prorrateos de pagas extras de finiquitos.
        /// </summary>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, 
            bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
         {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            // Calls DoCalcularImporte directly, so the value here is already the rounded
            // percentage of ImporteSMI, or 0 when there is no payroll.
            var importeSmi = this.DoCalcularImporte(calculo); 
            
            if(finiquito)
                return importeSmi * 12;

            // A null, zero or negative dias divides by 1. With dias 30, an amount of 500 gives
            // 16.666…, left unrounded.
            return importeSmi / (dias.HasValue && dias.Value > 0 ? dias.Value : 1);
        }
    }
}
