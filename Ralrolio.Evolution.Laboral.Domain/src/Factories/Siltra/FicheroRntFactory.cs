/*
 * Creates FicheroRNT objects, either bare or configured with an authorized RED system user and a
 * file name. The configured overload chains WithAutorizado and then WithFileName and returns the
 * final result.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra {
    public static class FicheroRntFactory {
        public static FicheroRNT CreateFicheroRnt() {
            return new FicheroRNT();
        }

        public static FicheroRNT CreateFicheroRnt(AutorizadoSistemaRed autorizado, string fileName) {
            return CreateFicheroRnt().WithAutorizado(autorizado).WithFileName(fileName);
        }
    }
}
