/*
 * Creates banks from outside the Banco type, whose constructor is protected internal.
 */
using Ralrolio.Evolution.Domain.Entities.Bancos;

namespace Ralrolio.Evolution.Domain.Factories.Bancos
{
    /// <summary>
    /// Builds banks.
    /// </summary>
    public static class BancoFactory
    {
        public static Banco CreateBanco()
        {
            return new Banco();
        }
    }
}
