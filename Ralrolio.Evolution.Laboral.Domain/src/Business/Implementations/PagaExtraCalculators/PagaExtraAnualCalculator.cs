/*
 * Decides whether an annual extra payment is paid in a given payroll, and whether it counts when
 * the contract ends. Aplica and AplicaImporteFiniquito both start from the payment date that
 * PagaExtra works out for the payroll. For a settlement payroll, Aplica asks
 * AplicaImporteFiniquito first and only then checks the leave date. Both methods return false when
 * the payment has no calculation date or no payment date.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators
{
    internal class PagaExtraAnualCalculator : PagaExtraPorDiasBaseCalculator
    {
        internal PagaExtraAnualCalculator(PagaExtra pagaExtra) : base(pagaExtra) { }

        public override bool Aplica(CalculoNominaBase calculoNomina)
        {
            if (calculoNomina == null) throw new ArgumentNullException("calculoNomina");
            if (!PagaExtra.FechaCalculo.HasValue || !PagaExtra.FechaCobro.HasValue) return false;
            var fechaCobroPeriodo = PagaExtra.FechaCobroPeriodo(calculoNomina);

            // AplicaImporteFiniquito returns true when there is no FechaBaja. So a settlement
            // payroll without a leave date still enters this branch and yields false; it does not
            // go on to the regular checks below.
            if (calculoNomina.HasFiniquito && AplicaImporteFiniquito(calculoNomina))
            {
                return (calculoNomina.Ficha.DatosContrato.FechaBaja != null &&
                    calculoNomina.Ficha.DatosContrato.FechaBaja > fechaCobroPeriodo &&
                    fechaCobroPeriodo.Between(calculoNomina.FechaInicio, calculoNomina.FechaFin.EndOfMonth()));
            }

            // Regular payroll: the payment date must fall within the payroll range, whose end is
            // stretched to the end of its last month. The payment must also not be paid already,
            // and the record must allow it.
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
            // The window for a leave date runs from one year after the payment's start date up to
            // the end date that PagaExtra returns for that boundary.
            var fechaFinAnoActual = fechaInicioAnoAnterior.AddYears(1);
            var fechaFin = PagaExtra.FechaFinDeLaPaga(calculoNomina, false, fechaFinAnoActual);

            // Only a leave date after the payment date and in the same month and year narrows the
            // result. For example, with payment on 15 Jun 2023, a leave date of 20 Jun is checked
            // against the window, while 10 Jul returns true.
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
            // Fixed prorating factor for this payment type.
            return 360;
        }
    }
}
