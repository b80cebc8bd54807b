/*
 * Advance debt whose monthly-payroll and paga extra/finiquito discounts are computed here and then
 * recorded by DeudaBase. For a payroll, the amount is the full total when forced, otherwise a
 * share of net pay, then capped by the pending amount and by net pay and floored at zero. For paga
 * extra and finiquito receipts, a non-positive amount or nothing pending yields no discount.
 * Whether the advance applies to each receipt kind comes from DescontarNomina and
 * DescontarPagaExtra.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas
{
    public class Anticipo : DeudaBase
    {
        internal override bool AfectaPagasExtra
        {
            get { return DescontarPagaExtra; }
        }

        internal override bool AfectaNomina
        {
            get { return DescontarNomina; }
        }

        public decimal ImporteMaximoAnticipo { get; set; }
        public bool ImporteForzado { get; set; }

        /// <summary>
        /// Because DeudaBase.Validate delegates here, calling Validate on an Anticipo throws
        /// NotSupportedException.
        /// </summary>
        public override InternalValidationResult Validar()
        {
            throw new System.NotSupportedException();
        }

        protected override DescuentoDeuda Calcular(CalculoNominaBase calculoNominaBase)
        {
            // The caps below read Nomina.LiquidoPercibir, so the payroll must be generated first.
            if (!calculoNominaBase.NominaGenerada)
            {
                throw new System.InvalidOperationException(
                    ResourceProviderFactory.TranslateLabel(
                        "NoCalcularImporteDescontarPrestamosXNominaNoGenerada"));
            }

            decimal importeADescontar = this.GetÌmporteADeducirNomina(calculoNominaBase);

            // Caps run in order pending, then net pay, then zero: with 300 pending, 500 computed
            // and 250 net pay the result is 250; with net pay of -20 it drops to -20 and the last
            // step raises it to 0.
            if (importeADescontar > this.ImportePendiente)
            {
                importeADescontar = this.ImportePendiente;
            }

            if (importeADescontar > calculoNominaBase.Nomina.LiquidoPercibir)
            {
                importeADescontar = calculoNominaBase.Nomina.LiquidoPercibir;
            }

            if (importeADescontar < 0)
            {
                importeADescontar = 0;
            }

            return DeudasFactory.CrearDescuento(importeADescontar);
        }

        internal override DescuentoDeuda CalcularEnPagaExtraFiniquito(Sueldo recibo, CalculoNominaBase calculo, decimal? factor = null)
        {
            decimal importeADescontar = this.GetImporteADeducirPagaExtraFiniquito(recibo, factor);

            // Returning null here makes CalcularDescuentoEnPagaExtraFiniquito record nothing.
            if (importeADescontar > 0 && this.ImportePendiente>0)
            {
                if (importeADescontar > this.ImportePendiente)
                {
                    importeADescontar = this.ImportePendiente;
                }

                // The net-pay cap applies only when net pay is positive; with 0 net pay, 80
                // computed and 100 pending, the discount stays 80.
                if(importeADescontar > recibo.LiquidoPercibir && recibo.LiquidoPercibir > 0)
                {
                    importeADescontar = recibo.LiquidoPercibir;
                }

                return DeudasFactory.CrearDescuento(importeADescontar);
            }

            return null;
        }
        /// <summary>
        /// Forced advances deduct ImporteTotal whole; otherwise net pay is scaled by the payroll's
        /// FechaInicio.TotalDays of this advance's FechaInicio.EndOfDay() divided by DiasActivos,
        /// so a quotient of 10/30 on 1200 net pay gives 400.
        /// </summary>
        decimal GetÌmporteADeducirNomina(CalculoNominaBase calculoNominaBase)
        {
            decimal importe = this.ImporteTotal;

            if (!this.ImporteForzado)
            {
                importe = calculoNominaBase.Nomina.LiquidoPercibir
                          *
                          ((calculoNominaBase.FechaInicio.TotalDays(this.FechaInicio.EndOfDay())
                            /
                            calculoNominaBase.DiasActivos));
            }

            return importe;
        }
        /// <summary>
        /// Finiquito receipts and any other receipt kind keep ImporteTotal; paga extra receipts use
        /// net pay times factor, so callers must pass a factor for them or factor.Value throws.
        /// </summary>
        decimal GetImporteADeducirPagaExtraFiniquito(Sueldo sueldo, decimal? factor)
        {
            decimal importe = this.ImporteTotal;

            if (sueldo as ReciboFiniquito != null)
            {
                importe = this.ImporteTotal;
            }
            if (sueldo as ReciboPagaExtra != null)
            {
                importe = sueldo.LiquidoPercibir*factor.Value;
            }

            return importe;
        }

        internal override Concepto CrearConcepto(Sueldo sueldo, DescuentoDeuda descuento, CalculoNominaBase calculo)
        {
            if (this.Concepto == null)
            {
                throw new System.InvalidOperationException(
                    ResourceProviderFactory.TranslateLabel("NoConceptoAsignadoDeuda"));
            }
            // Paga extra receipts get a concept built from the AnticiposPagaExtra enum value and
            // its translated label instead of the debt's own Concepto, though a Concepto must
            // still be assigned to pass the check above.
            if (sueldo as ReciboPagaExtra != null)
            {
                return NominasFactory.CrearConceptoSalarialNomina(ConceptosNominaEnum.AnticiposPagaExtra.GetIntValue().ToString(), ResourceProviderFactory.TranslateLabel(ConceptosNominaEnum.AnticiposPagaExtra.ToString()), 1, descuento.Importe, 0,
                                                                descuento.Importe, false, false);
            }

            return base.CrearConcepto(sueldo, descuento, calculo);
        }
    }
}
