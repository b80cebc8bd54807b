/*
 * Creates FicheroDCL objects, either bare or configured with an authorized RED system user and a
 * file name. The configured overload chains WithAutorizado and then WithFileName and returns the
 * final result.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra {
    public static class FicheroDclFactory {
        public static FicheroDCL CreateFicheroDcl() {
            return new FicheroDCL();
        }

        public static FicheroDCL CreateFicheroDcl(AutorizadoSistemaRed autorizado, string fileName) {
            return CreateFicheroDcl().WithAutorizado(autorizado).WithFileName(fileName);
        }
    }
}
