/*
 * Quarterly whole-pay calculator: its proration comes from PagaExtraEnteraBaseCalculator, and
 * FactorProrrateo is fixed at 90.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators
{
    using Entities.Empresas.Convenios;

    internal class PagaExtraTrimestralEnteraCalculator : PagaExtraEnteraBaseCalculator
    {
        internal PagaExtraTrimestralEnteraCalculator(PagaExtra pagaExtra)
            : base(pagaExtra)
        {
        }

        public override decimal FactorProrrateo()
        {
            return 90;
        }
    }
}
