using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.EmbargoCalculators
{
    /// <summary>
    /// Calculador de el importe de un embargo de modo porcentual
    /// </summary>
    class PorcentajeEmbargoCalculator: IEmbargoCalculator
    {
        #region Propiedades del estado interno del objeto

        private Embargo Embargo { get; set; }

        #endregion

        internal PorcentajeEmbargoCalculator(Embargo embargo)
        {
            this.Embargo = embargo;
        }

        #region Implementación de la interfaz IEmbargoCalculator

        /// <summary>
        /// The percentage applies to this payslip's net pay and needs the payroll already
        /// generated.
        /// </summary>
        public DescuentoDeuda CalcularDescuento(CalculoNominaBase calculo)
        {
            if (!calculo.NominaGenerada)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularEmbargoXNominaNoGenerada"));
            }

            // ImporteADeducir holds a percentage here, e.g. 20 on a net pay of 1,500.00 gives
            // 300.00.
            decimal porcentaje = this.Embargo.ImporteADeducir.Value / 100;
            decimal liquidoPercibir = calculo.Nomina.LiquidoPercibir;
            decimal importe = liquidoPercibir * porcentaje;

            //Comprobamos el importe no es superior al pendiente
            if (importe > this.Embargo.ImportePendiente)
            {
                importe = this.Embargo.ImportePendiente; //Si es superior le colocamos el pendiente
            }

            //Comprobamos que el importe no es superior al liquido percibir
            if (importe > liquidoPercibir)
            {
                importe = liquidoPercibir; //Si lo es se le coloca el liquido percibir
            }

            return DeudasFactory.CrearDescuento(importe);
        }

        /// <summary>
        /// Unlike the fixed-amount calculators, a settlement receipt is not excluded here and gets
        /// the percentage applied too.
        /// </summary>
        public DescuentoDeuda CalcularDescuentoEnPagaExtraFiniquito(Sueldo recibo, CalculoNominaBase calculoNominaBase)
        {
            decimal porcentaje = this.Embargo.ImporteADeducir.Value / 100;
            decimal liquidoPercibir = recibo.LiquidoPercibir;
            decimal importe = liquidoPercibir * porcentaje;

            //Comprobamos el importe no es superior al pendiente
            if (importe > this.Embargo.ImportePendiente)
            {
                importe = this.Embargo.ImportePendiente; //Si es superior le colocamos el pendiente
            }

            //Comprobamos que el importe no es superior al liquido percibir
            if (importe > liquidoPercibir)
            {
                importe = liquidoPercibir; //Si lo es se le coloca el liquido percibir
            }

            return DeudasFactory.CrearDescuento(importe);
        }

        #endregion
    }
}
