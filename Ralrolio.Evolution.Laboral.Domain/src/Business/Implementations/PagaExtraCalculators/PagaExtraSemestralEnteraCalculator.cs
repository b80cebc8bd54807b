/*
 * Semiannual whole-pay calculator: its proration comes from PagaExtraEnteraBaseCalculator, and
 * FactorProrrateo is fixed at 180.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators
{
    using Entities.Empresas.Convenios;

    internal class PagaExtraSemestralEnteraCalculator : PagaExtraEnteraBaseCalculator
    {
        internal PagaExtraSemestralEnteraCalculator(PagaExtra pagaExtra)
            : base(pagaExtra)
        {
        }

        public override decimal FactorProrrateo()
        {
            return 180;
        }
    }
}
