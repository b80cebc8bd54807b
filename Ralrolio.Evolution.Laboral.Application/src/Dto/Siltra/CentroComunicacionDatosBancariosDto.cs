using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    /// <summary>
    /// Cuenta bancaria de un centro en la comunicación de datos bancarios a la Seguridad Social.
    /// Incomplete marca que no tiene IBAN.
    /// </summary>
    public class CentroComunicacionDatosBancariosDto : BaseDto
    {
        public string CodigoCentro { get; set; }

        public string NombreCentro { get; set; }

        public string RazonSocialPersona { get; set; }

        public string NifCif { get; set; }

        public string Regimen { get; set; }

        public string CodigoCuentaCotizacion { get; set; }

        public string TipoCuenta { get; set; }

        public string Orden { get; set; }

        public string IBAN { get; set; }

        public bool Incomplete { get; set; }
    }
}
