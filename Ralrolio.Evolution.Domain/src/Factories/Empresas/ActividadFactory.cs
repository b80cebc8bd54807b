/*
 * Builds blank Actividad and Periodo entities through static methods; each call returns a new
 * default-constructed instance, and the calls share no state.
 */
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas.Actividades;

namespace Ralrolio.Evolution.Domain.Factories.Empresas
{
    public class ActividadFactory
    {
        public static Actividad CreateActividad()
        {
            return new Entities.Empresas.Actividad();
        }
        public static Periodo CreatePeriodo()
        {
            return new Entities.Empresas.Actividades.Periodo();
        }
    }
}
