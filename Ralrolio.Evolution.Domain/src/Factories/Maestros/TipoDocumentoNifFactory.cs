using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    /// <summary>
    /// Builds NIF document types, either for a given type or empty.
    /// </summary>
    public class TipoDocumentoNifFactory
    {
        public static TipoDocumentoNif CreateTipoDocumentoNif(TipoDocumentoNifEnum TipoDocumentoNif)
        {
            var _tipodoc = new TipoDocumentoNif(TipoDocumentoNif);

            return _tipodoc;
        }

        public static TipoDocumentoNif CreateTipoDocumentoNif()
        {
            var _tipodoc = new TipoDocumentoNif();
            
            return _tipodoc;
        }
    }
}
