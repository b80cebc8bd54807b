/*
 * Creates ledger entry lines. Each call returns a new, unfilled ApunteContable that the caller
 * must populate.
 */
using Ralrolio.Evolution.Domain.Entities.Asientos;

namespace Ralrolio.Evolution.Domain.Factories.Asientos
{
    /// <summary>
    /// Builds ledger entry lines.
    /// </summary>
    public static class ApunteContableFactory
    {
        public static ApunteContable CreateApunteContable()
        {
            return new ApunteContable();
        }
    }
}
