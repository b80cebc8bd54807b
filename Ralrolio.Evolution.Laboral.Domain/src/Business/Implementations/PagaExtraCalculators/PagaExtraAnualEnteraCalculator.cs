/*
 * Decides, for an annual extra payment paid in full, whether it is paid in a payroll and whether
 * it applies at contract end. The payroll's payment date comes from PagaExtra. On a settlement
 * payroll the leave date must come after that date, and AplicaImporteFiniquito must agree.
 * Otherwise the payment date must fall in the payroll months, must not be paid yet, and the record
 * must allow it. When either PagaExtra date is missing, both checks return false.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators
{
    internal class PagaExtraAnualEnteraCalculator : PagaExtraEnteraBaseCalculator
    {
        internal PagaExtraAnualEnteraCalculator(PagaExtra pagaExtra) : base(pagaExtra) {
            PagaExtra = pagaExtra;
        }

        public override bool Aplica(CalculoNominaBase calculoNomina)
        {
            if (calculoNomina == null) throw new ArgumentNullException("calculoNomina");
            if (!PagaExtra.FechaCalculo.HasValue || !PagaExtra.FechaCobro.HasValue) return false;
            var fechaCobroPeriodo = PagaExtra.FechaCobroPeriodo(calculoNomina);

            // A settlement payroll with no FechaBaja passes AplicaImporteFiniquito (which returns
            // true) but then fails the null check here, so the result is false.
            if (calculoNomina.HasFiniquito && AplicaImporteFiniquito(calculoNomina))
            {
                return (calculoNomina.Ficha.DatosContrato.FechaBaja != null &&
                    calculoNomina.Ficha.DatosContrato.FechaBaja > fechaCobroPeriodo &&
                    fechaCobroPeriodo.Between(calculoNomina.FechaInicio, calculoNomina.FechaFin.EndOfMonth()));
            }

            // The range ends at the end of the payroll's final month. Because of this, a payment
            // date late in that month still counts even when FechaFin is earlier in the month.
            if (!fechaCobroPeriodo.Between(calculoNomina.FechaInicio, calculoNomina.FechaFin.EndOfMonth())) return false;
            if (EstaCobrada(calculoNomina, fechaCobroPeriodo)) return false;
            if (!EsFactibleFichaCalculoCobrarPagaExtra(calculoNomina, fechaCobroPeriodo)) return false;

            return true;
        }

        public override bool AplicaImporteFiniquito(CalculoNominaBase calculoNomina)
        {
            if (calculoNomina == null) throw new ArgumentNullException("calculoNomina");
            if (!PagaExtra.FechaCalculo.HasValue || !PagaExtra.FechaCobro.HasValue) return false;
            var fechaCobroPeriodo = PagaExtra.FechaCobroPeriodo(calculoNomina);

            var fechaInicioAnoAnterior = PagaExtra.FechaInicioDeLaPaga(calculoNomina);
            var fechaFinAnoActual = fechaInicioAnoAnterior.AddYears(1);
            var fechaFin = PagaExtra.FechaFinDeLaPaga(calculoNomina, false, fechaFinAnoActual);

            // Example: payment 30 Jun 2024 and leave 30 Jun 2024 gives false here, because the
            // leave date is not after the payment date. The method then falls through to the final
            // return true.
            if ((calculoNomina.Ficha.DatosContrato.FechaBaja != null) &&
                calculoNomina.Ficha.DatosContrato.FechaBaja > fechaCobroPeriodo &&
                (calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Month == fechaCobroPeriodo.Month &&
                calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Year == fechaCobroPeriodo.Year))
                return calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Between(fechaFinAnoActual, fechaFin) ? true : false;
            return true;
        }

        public override bool AplicaImporteProrrataImporteDistribuida(CalculoNominaBase calculoNomina)
        {
            return true;
        }

        public override decimal FactorProrrateo() {
            return 360;
        }
    }
}
