/*
 * Works out how much of a loan to deduct from a slip. Each slip takes the fixed ImporteADeducir,
 * capped by the remaining balance and the slip's net pay, and raised to zero if negative.
 * DeudaBase calls these overrides from CalcularDescuento and
 * CalcularDescuentoEnPagaExtraFiniquito, then records the result through AnyadirDescuento. The
 * DescontarNomina and DescontarPagaExtra flags decide where a loan applies.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Calculos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas
{
    /// <summary>
    /// Loan, repaid by the fixed ImporteADeducir on each slip.
    /// </summary>
    public class Prestamo : DeudaBase
    {
        internal override bool AfectaPagasExtra
        {
            get { return DescontarPagaExtra; }
        }

        internal override bool AfectaNomina
        {
            get { return DescontarNomina; }
        }

        /// <summary>
        /// DeudaBase.Validate calls this for both overloads, so validating a loan throws.
        /// </summary>
        public override InternalValidationResult Validar()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// ImporteADeducir must be set or Value throws. The amount is capped by the balance and net
        /// pay, and never goes below zero.
        /// </summary>
        protected override DescuentoDeuda Calcular(CalculoNominaBase calculoNominaBase)
        {
            // The net-pay cap below reads the generated payslip, so calculating before generation
            // throws.
            if (!calculoNominaBase.NominaGenerada)
            {
                throw new System.InvalidOperationException(
                        ResourceProviderFactory.TranslateLabel(
                            "NoCalcularImporteDescontarPrestamosXNominaNoGenerada"));
            }
                    
             decimal importeADescontar = this.ImporteADeducir.Value;

             // Example: 300 per slip, 200 pending and 150 net pay: the balance cap gives 200, then
             // the net-pay cap gives 150.
             if (importeADescontar > this.ImportePendiente)
             {
                 importeADescontar = this.ImportePendiente;
             }
                     
             if (importeADescontar > calculoNominaBase.Nomina.LiquidoPercibir)
             {
                 importeADescontar = calculoNominaBase.Nomina.LiquidoPercibir;
             }

             // A negative net pay would carry through the cap above. Example: net pay of -50 gives
             // -50, which this raises to 0.
             if (importeADescontar < 0) {
                 importeADescontar = 0;
             }

            return DeudasFactory.CrearDescuento(importeADescontar);
        }

         /// <summary>
         /// As in the payslip path, the amount never goes below zero.
         /// </summary>
         internal override DescuentoDeuda CalcularEnPagaExtraFiniquito(Sueldo recibo, CalculoNominaBase calculo, decimal? factor = null)
         {
             decimal importeADescontar = this.ImporteADeducir.Value;

             if (importeADescontar > this.ImportePendiente)
             {
                 importeADescontar = this.ImportePendiente;
             }

             // Unlike Anticipo, this cap also applies when net pay is zero or negative. The floor
             // below then turns the amount into 0.
             if (importeADescontar > recibo.LiquidoPercibir)
             {
                 importeADescontar = recibo.LiquidoPercibir;
             }

             if (importeADescontar < 0)
             {
                 importeADescontar = 0;
             }

             // A zero amount still goes to the factory here, where Anticipo returns null instead.
             return DeudasFactory.CrearDescuento(importeADescontar);
         }
    }
}
