/*
 * Creates Pais entries from ISO code, numeric code and name; the parameterless overload yields
 * null text fields and a Codigo of int.MinValue rather than 0.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Factories.Maestros
{
    public class PaisFactory
    {
        public static Pais CreatePais()
        {
            return CreatePais(null, int.MinValue, null);
        }

        public static Pais CreatePais(string codigoISO, int codigo, string nombre)
        {
            Pais pais = new Pais();
            pais.CodigoISO = codigoISO;
            pais.Codigo = codigo;
            pais.Nombre = nombre;
            return pais;
        }
    }
}
