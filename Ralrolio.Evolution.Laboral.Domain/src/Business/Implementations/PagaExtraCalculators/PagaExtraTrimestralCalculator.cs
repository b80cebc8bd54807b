/*
 * Quarterly extra-pay calculator that reuses the per-day proration of
 * PagaExtraPorDiasBaseCalculator and fixes FactorProrrateo at 90.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators
{
    using Entities.Empresas.Convenios;

    internal class PagaExtraTrimestralCalculator : PagaExtraPorDiasBaseCalculator
    {
        internal PagaExtraTrimestralCalculator(PagaExtra pagaExtra)
            : base(pagaExtra)
        {
        }

        public override decimal FactorProrrateo()
        {
            return 90;
        }
    }
}
