/*
 * Computes a worker's extra pay as a percentage of the centre pay. It takes the centre calculator
 * from the factory and applies the worker's or centre's distribution. It then computes the centre
 * amount and scales it by ImporteFijo, read as a percentage.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators.Trabajador
{
    using Factories.Nominas;
    using Factories.Trabajadores;
    using Calculos;
    using Entities.Trabajadores.PagasExtra;
    using Business.Interfaces;

    internal class ImporteBrutoSobrePorcentajeCalculator : IImportePagaExtraTrabajadorCalculator
    {
        private PagaExtraTrabajador pagaExtra;
        internal ImporteBrutoSobrePorcentajeCalculator(PagaExtraTrabajador pagaExtra)
        {
            this.pagaExtra = pagaExtra;
        }

        public ImportePagaExtraTrabajador CalcularImporte(CalculoNominaBase calculoNomina)
        {
            var calculatorPaga = PagaExtraCalculatorFactory.ObtenerCalculador(this.pagaExtra.PagaExtraCentro);
            calculatorPaga.WithDistribucionPagaExtra(this.pagaExtra.DistribucionPagasExtraTrabajadorOrCentro);
            var importe = calculatorPaga.CalcularImporte(calculoNomina, false, false);
            // The total and prorated amounts are both scaled on the returned object itself. For
            // example, a total of 2000 at 25 becomes 500.
            importe.ImporteTotal = (importe.ImporteTotal * this.pagaExtra.ImporteFijo.Value / 100);
            importe.ImporteProrrateado = (importe.ImporteProrrateado * this.pagaExtra.ImporteFijo.Value / 100);
            return TrabajadorFactory.CreaImportePagaExtraTrabajadorPorcentaje(this.pagaExtra.ImporteFijo.Value, importe);
        }
    }
}
