/*
 * Creates Epigrafe entries, storing the description in Nombre and defaulting the section to
 * Empresariales; the parameterless overload leaves code and name null.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class EpigrafeFactory
    {
        public static Epigrafe CreateEpigrafe()
        {
            return CreateEpigrafe(null, null);
        }

        public static Epigrafe CreateEpigrafe(string codigo, string descripcion, SeccionEnum seccion = SeccionEnum.Empresariales)
        {
            Epigrafe epigrafe = new Epigrafe();
            epigrafe.Codigo = codigo;
            epigrafe.Nombre = descripcion;
            epigrafe.Seccion = seccion;
            return epigrafe;
        }
    }
}
