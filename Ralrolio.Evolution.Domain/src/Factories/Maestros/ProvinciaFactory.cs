/*
 * Creates Provincia entries, storing the optional description in Nombre; a code-only call leaves
 * Nombre null, and the parameterless one also leaves Codigo null.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class ProvinciaFactory
    {
        public static Provincia CreateProvincia()
        {
            return CreateProvincia(null, null);
        }

        public static Provincia CreateProvincia(string codigo, string descripcion = null)
        {
            Provincia provincia = new Provincia();
            provincia.Codigo = codigo;
            provincia.Nombre = descripcion;
            return provincia;
        }
    }
}
