using Ralrolio.Evolution.Domain.Entities.Bancos;

namespace Ralrolio.Evolution.Domain.Factories.Bancos
{
    /// <summary>
    /// Builds bank accounts.
    /// </summary>
    public static class CuentaBancoFactory
    {
        public static CuentaBanco CreateCuentaBanco()
        {
            return new CuentaBanco();
        }

        /// <summary>
        /// An account of the given bank, with its SWIFT/BIC, IBAN and account code (CCC), for
        /// the given use.
        /// </summary>
        public static CuentaBanco CreateCuentaBanco(int orden, Banco banco, string codigoSwiftBic, string iban, string codigoCuenta, TipoCuentaBanco tipoCuenta)
        {
            return new CuentaBanco
            {
                Orden = orden,
                Banco = banco,
                CodigoSwiftBic = codigoSwiftBic,
                IBAN = iban,
                CodigoCuenta = codigoCuenta,
                TipoCuenta = tipoCuenta
            };
        }
    }
}
