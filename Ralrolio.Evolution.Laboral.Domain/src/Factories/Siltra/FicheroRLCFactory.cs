/*
 * Creates FicheroRLC objects, either bare or configured with an authorized RED system user and a
 * file name. The configured overload chains WithAutorizado and then WithFileName and returns the
 * final result.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra {
    public static class FicheroRLCFactory {
        public static FicheroRLC CreateFicheroRLC() {
            return new FicheroRLC();
        }

        public static FicheroRLC CreateFicheroRLC(AutorizadoSistemaRed autorizado, string fileName) {
            return CreateFicheroRLC().WithAutorizado(autorizado).WithFileName(fileName);
        }
    }
}
