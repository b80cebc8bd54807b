using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.EmbargoCalculators
{
    class ImporteFijoMesEmbargoCalculator: IEmbargoCalculator
    {
        #region Propiedades del estado interno del objeto

        private Embargo Embargo { get; set; }

        #endregion

        internal ImporteFijoMesEmbargoCalculator(Embargo embargo)
        {
            this.Embargo = embargo;
        }

        #region Implementación de la interfaz IEmbargoCalculator

        public DescuentoDeuda CalcularDescuento(CalculoNominaBase calculo)
        {
            if (!calculo.NominaGenerada)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularEmbargoXNominaNoGenerada"));
            }

            // The whole monthly amount is the starting figure for every payslip in the month and
            // is then reduced by what earlier payslips already took.
            decimal importefinal = this.Embargo.ImporteADeducir.Value;
            decimal descuentosDeuda = 0;

            //Descontamos los descuentos ya realizados
            if (this.Embargo.Descuentos != null)
            {
                // Earlier payslips of the same month with a different start date reduce what is
                // left of the monthly amount, e.g. 300.00 monthly with 120.00 already taken leaves
                // 180.00.
                var totalDescuentos = this.Embargo.Descuentos.Where(x => x.Sueldo is Nomina && x.Sueldo.FechaInicio.Year == calculo.FechaInicio.Year && x.Sueldo.FechaInicio.Month == calculo.FechaInicio.Month && x.Sueldo.FechaInicio != calculo.FechaInicio).Sum(x => x.Importe); //Solo tengo en cuenta los descuentos anteriores
                // This payslip's own earlier discounts are kept apart so a recalculation can take
                // them again instead of being blocked by the pending cap.
                descuentosDeuda = this.Embargo.Descuentos.Where(x => x.Sueldo is Nomina && x.Sueldo.FechaInicio.Year == calculo.FechaInicio.Year && x.Sueldo.FechaInicio.Month == calculo.FechaInicio.Month && x.Sueldo.FechaInicio == calculo.FechaInicio).Sum(x => x.Importe); //Descuentos actuales al embargo en caso de que existan

                // When earlier payslips already covered the monthly amount, nothing more is taken
                // rather than a negative amount.
                if (totalDescuentos >= importefinal)
                {
                    importefinal = 0;
                }
                else
                {
                    importefinal -= totalDescuentos;
                }
            }

            //Comprobamos el importe no es superior al pendiente
            if (importefinal > (this.Embargo.ImportePendiente + descuentosDeuda))
            {
                importefinal = this.Embargo.ImportePendiente + descuentosDeuda; //Si es superior le colocamos el pendiente
            }

            // Deductions of concepts 287 and 289 are added back to net pay so the cap covers pay
            // those lines already removed.
            decimal importeQuitadoLineaAseguradaPuntual = calculo.Nomina.ConceptosSalariales.Where(x => x.Codigo == "287" || x.Codigo == "289").Sum(x => x.Deduccion);

            //Comprobamos el importe no es superior al liquido percibir
            if (importefinal > (calculo.Nomina.LiquidoPercibir + importeQuitadoLineaAseguradaPuntual))
            {
                importefinal = calculo.Nomina.LiquidoPercibir + importeQuitadoLineaAseguradaPuntual; //Si es superior le colocamos el liquido percibir
            }

            return DeudasFactory.CrearDescuento(importefinal);
        }

        public DescuentoDeuda CalcularDescuentoEnPagaExtraFiniquito(Sueldo recibo, CalculoNominaBase calculoNominaBase)
        {
            // A settlement receipt returns null, not a zero discount.
            if (recibo is ReciboFiniquito) // El finiquito no deducirá embargos
            {
                return null;
            }

            // Extra-pay receipts take the whole monthly amount once, with no day factor and no
            // deduction of earlier discounts in the month.
            decimal importefinal = this.Embargo.ImporteADeducir.Value;

            //Comprobamos el importe no es superior al pendiente
            if (importefinal > this.Embargo.ImportePendiente)
            {
                importefinal = this.Embargo.ImportePendiente; //Si es superior le colocamos el pendiente
            }

            // Extra-pay and other receipts add back codes 288 and 290 as well as 287 and 289.
            decimal importeQuitadoLineaAseguradaPuntual = recibo.Conceptos.OfType<ConceptoSalarialNomina>().ToList().Where(x => x.Codigo == "287" || x.Codigo == "288" || x.Codigo == "289" || x.Codigo == "290").Sum(x => x.Deduccion);

            //Comprobamos el importe no es superior al liquido percibir
            if (importefinal > (recibo.LiquidoPercibir + importeQuitadoLineaAseguradaPuntual))
            {
                importefinal = recibo.LiquidoPercibir + importeQuitadoLineaAseguradaPuntual; //Si es superior le colocamos el liquido percibir
            }

            return DeudasFactory.CrearDescuento(importefinal);
        }

        #endregion
    }
}
