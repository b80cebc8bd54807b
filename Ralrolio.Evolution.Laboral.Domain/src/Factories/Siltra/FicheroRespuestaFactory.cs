/*
 * Creates FicheroRespuesta objects in three forms. The bare form uses the plain constructor. The
 * full form chains WithAutorizado and then WithFileName. The file-name-only form skips
 * WithAutorizado, so the authorized user keeps the value a new object starts with.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra {
    public static class FicheroRespuestaFactory {
        public static FicheroRespuesta CreateFicheroRespuesta() {
            return new FicheroRespuesta();
        }

        public static FicheroRespuesta CreateFicheroRespuesta(AutorizadoSistemaRed autorizado, string fileName) {
            return CreateFicheroRespuesta().WithAutorizado(autorizado).WithFileName(fileName);
        }

        public static FicheroRespuesta CreateFicheroRespuesta(string fileName) {
            return CreateFicheroRespuesta().WithFileName(fileName);
        }
    }
}
