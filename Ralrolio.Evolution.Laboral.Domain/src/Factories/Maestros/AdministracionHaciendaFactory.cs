/*
 * Supplies one factory method that returns a new AdministracionHacienda from its parameterless
 * constructor, setting nothing else.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    public class AdministracionHaciendaFactory
    {
        public static AdministracionHacienda CreateAdministracionHacienda()
        {
            return new AdministracionHacienda();
        }
    }
}
