/*
 * Creates ledger entries. Each call returns a new AsientoContable that shares nothing with earlier
 * ones.
 */
using Ralrolio.Evolution.Domain.Entities.Asientos;

namespace Ralrolio.Evolution.Domain.Factories.Asientos
{
    /// <summary>
    /// Builds ledger entries.
    /// </summary>
    public static class AsientoContableFactory
    {
        public static AsientoContable CreateAsientoContable()
        {
            return new AsientoContable();
        }
    }
}
