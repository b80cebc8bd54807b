using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// The kind of an identity document; Codigo is the code the official files use for it.
    /// </summary>
    public class TipoDocumentoNif : Entity
    {
        protected internal TipoDocumentoNif()
        {
        }

        protected internal TipoDocumentoNif(TipoDocumentoNifEnum tipoDocumentoNif)
        {
            Value = tipoDocumentoNif;
            // The files use the member's description code, e.g. "L" for SIN_NIF.
            Codigo = tipoDocumentoNif.GetDescription();
        }

        public TipoDocumentoNifEnum Value { get; set; }

        public string Codigo { get; set; }
    }
}
