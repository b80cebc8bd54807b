/*
 * Returns the worker's fixed extra-pay amount as a non-proportional amount without using the
 * payroll calculation. ImporteFijo must hold a value, or reading Value throws
 * InvalidOperationException.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators.Trabajador
{
    using Factories.Trabajadores;
    using Calculos;
    using Entities.Trabajadores.PagasExtra;
    using Business.Interfaces;

    internal class ImporteBrutoNoProporcionalCalculator : IImportePagaExtraTrabajadorCalculator
    {
        private PagaExtraTrabajador pagaExtra;
        internal ImporteBrutoNoProporcionalCalculator(PagaExtraTrabajador pagaExtra)
        {
            this.pagaExtra = pagaExtra;
        }

        public ImportePagaExtraTrabajador CalcularImporte(CalculoNominaBase calculoNomina)
        {
            return TrabajadorFactory.CreaImportePagaExtraTrabajadorNoProporcional(this.pagaExtra.ImporteFijo.Value);
        }
    }
}
