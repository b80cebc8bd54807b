/*
 * Creates FicheroTrabajadoresTramos objects, either bare or configured with an authorized RED
 * system user and a file name. The configured overload chains WithAutorizado and then WithFileName
 * on a new instance and returns the final result.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra {
    public static class FicheroTrabajadoresTramosFactory {
        public static FicheroTrabajadoresTramos CreateFicheroTrabajadoresTramos() {
            return new FicheroTrabajadoresTramos();
        }

        public static FicheroTrabajadoresTramos CreateFicheroTrabajadoresTramos(AutorizadoSistemaRed autorizado, string fileName) {
            return CreateFicheroTrabajadoresTramos().WithAutorizado(autorizado).WithFileName(fileName);
        }
    }
}
