/*
 * Builds FicheroCalculos objects, either bare or with an AutorizadoSistemaRed and a file name
 * applied through the entity's chained With methods.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;


namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra
{
    public static class FicheroCalculosFactory
    {
        public static FicheroCalculos CreateFicheroCalculos()
        {
            return new FicheroCalculos();
        }

        public static FicheroCalculos CreateFicheroCalculos(AutorizadoSistemaRed autorizado, string fileName)
        {
            // Starts from the parameterless overload so both creation paths build the object the
            // same way.
            return CreateFicheroCalculos().WithAutorizado(autorizado).WithFileName(fileName);
        }
    }
}
