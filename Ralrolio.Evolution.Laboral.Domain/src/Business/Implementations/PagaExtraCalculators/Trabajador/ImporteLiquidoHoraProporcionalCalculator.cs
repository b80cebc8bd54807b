/*
 * Builds an extra pay from a net hourly rate only when the distribution is AbonarMesAMes;
 * otherwise it returns default(ImportePagaExtraTrabajador). The net rate is grossed up by the
 * payroll's IRPF percentage and multiplied by accrued hours. The centre pay total is reduced to a
 * daily figure.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators.Trabajador
{
    using System;
    using Entities.Empresas.Convenios;
    using Calculos;
    using Factories.Trabajadores;
    using Entities.Nominas;
    using Factories.Nominas;
    using Entities.Trabajadores.PagasExtra;
    using Business.Interfaces;

    internal class ImporteLiquidoHoraProporcionalCalculator : IImportePagaExtraTrabajadorCalculator
    {
        private PagaExtraTrabajador pagaExtra;
        internal ImporteLiquidoHoraProporcionalCalculator(PagaExtraTrabajador pagaExtra)
        {
            this.pagaExtra = pagaExtra;
        }

        public ImportePagaExtraTrabajador CalcularImporte(CalculoNominaBase calculoNomina)
        {
            if (this.pagaExtra.DistribucionPagasExtraTrabajadorOrCentro == DistribucionPagasExtra.AbonarMesAMes)
            {
                decimal diasDePaga = calculoNomina.ObtenerDiasPagaSegunLaTarifa(this.pagaExtra.PagaExtraCentro);
                var calculatorPaga = PagaExtraCalculatorFactory.ObtenerCalculador(this.pagaExtra.PagaExtraCentro);
                calculatorPaga.WithDistribucionPagaExtra(this.pagaExtra.DistribucionPagasExtraTrabajadorOrCentro);
                var importePagaExtra = calculatorPaga.CalcularImporte(calculoNomina, false, false).ImporteTotal;
                // Daily share of the centre payment total. Zero payment days gives a daily
                // share of zero.
                decimal importeDiarioTotalPagaExtra = diasDePaga != 0 ? importePagaExtra / diasDePaga : 0;
                // The IRPF percentage is looked up by the concept code that ReciboPagaExtra
                // derives from the centre pay code. Convert.ToInt32 throws FormatException if that
                // code is not numeric.
                string codigoConcepto = ReciboPagaExtra.GetCodigoConceptoDtoIRPF(this.pagaExtra.PagaExtraCentro.Codigo);
                decimal porcentajeIRPF = calculoNomina.GetPorcentajeIRPF(Convert.ToInt32(codigoConcepto));
                // Example: 10 net per hour at 15% IRPF gives 10 / 0.85 ≈ 11.76, and times 160
                // hours that is ≈ 1882.35. An IRPF of 100 makes the divisor zero and throws
                // DivideByZeroException.
                decimal importeLiquido = this.pagaExtra.ImporteFijo.Value / (1 - porcentajeIRPF / 100) * calculoNomina.HorasDevengadas;
                return TrabajadorFactory.CreaImportePagaExtraTrabajadorProporcional(importeLiquido, importeDiarioTotalPagaExtra);
            }

            return default(ImportePagaExtraTrabajador);
        }
    }
}
