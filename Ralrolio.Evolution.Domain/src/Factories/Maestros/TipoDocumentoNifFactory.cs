/*
 * Wraps the two TipoDocumentoNif constructors, one taking a TipoDocumentoNifEnum value and one
 * parameterless, with nothing else set here.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class TipoDocumentoNifFactory
    {
        public static TipoDocumentoNif CreateTipoDocumentoNif(TipoDocumentoNifEnum TipoDocumentoNif)
        {
            return new TipoDocumentoNif(TipoDocumentoNif);
        }

        public static TipoDocumentoNif CreateTipoDocumentoNif()
        {
            return new TipoDocumentoNif();
        }
    }
}
