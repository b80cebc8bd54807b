using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Bancos;

namespace Ralrolio.Evolution.Application.Dto.Bancos
{
    /// <summary>
    /// A bank account: its bank, IBAN and the parts of the domestic account number, what it is
    /// used for and, for direct debits, the signed mandate.
    /// </summary>
    [MapFrom(typeof(CuentaBanco))]
    public class CuentaBancoDto : BaseDto
    {
        public int Orden { get; set; }

        public BancoDto Banco { get; set; }

        public string IBAN { get; set; }

        public string CodigoSwiftBic { get; set; }

        public string CodigoOficina { get; set; }

        public string DigitoControl { get; set; }

        public string CodigoCuenta { get; set; }

        /// <summary>
        /// The three characters that follow the company's tax id in the SEPA identifier.
        /// </summary>
        public string Sufijo { get; set; }

        public bool Principal { get; set; }

        public TipoCuentaBanco TipoCuenta { get; set; }

        public FileDto DocumentoMandato { get; set; }
    }
}
