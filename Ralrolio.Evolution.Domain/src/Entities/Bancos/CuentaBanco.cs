using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Bancos
{
    /// <summary>
    /// A bank account: IBAN, bank and what it is used for; the principal one goes first.
    /// </summary>
    public class CuentaBanco : Entity
    {
        protected internal CuentaBanco()
        {
        }

        public virtual Banco Banco { get; set; }

        public string IBAN { get; set; }

        public string CodigoOficina { get; set; }

        public string DigitoControl { get; set; }

        public string CodigoCuenta { get; set; }

        /// <summary>
        /// The three characters that follow the company's tax id in the SEPA identifier.
        /// </summary>
        public string Sufijo { get; set; }

        public string CodigoSwiftBic { get; set; }

        public int Orden { get; set; }

        public bool Principal { get; set; }

        public TipoCuentaBanco TipoCuenta { get; set; }

        public virtual File DocumentoMandato { get; set; }

        public CuentaBanco WithBanco(Banco banco)
        {
            Banco = banco;
            return this;
        }

        public CuentaBanco WithoutBanco()
        {
            Banco = null;
            return this;
        }
    }
}
