/*
 * Semiannual extra-pay calculator that reuses the per-day proration of
 * PagaExtraPorDiasBaseCalculator and fixes FactorProrrateo at 180.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators
{
    using Entities.Empresas.Convenios;

    internal class PagaExtraSemestralCalculator : PagaExtraPorDiasBaseCalculator
    {
        internal PagaExtraSemestralCalculator(PagaExtra pagaExtra)
            : base(pagaExtra)
        {
        }

        public override decimal FactorProrrateo()
        {
            return 180;
        }
    }
}
