/*
 * Builds CNO master-data entities: codes, classifications and groups. Each parameterless overload
 * hands off to the fuller one, so both forms produce objects of the same shape.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    public class CodigoCNOFactory
    {
        public static CodigoCNO CreateCodigoCNO()
        {
            return CreateCodigoCNO(default(string), default(string));
        }

        public static CodigoCNO CreateCodigoCNO(string codigo, string descripcion = null)
        {

            return new CodigoCNO()
            {
                Codigo = codigo,
                Descripcion = descripcion
            };
        }

        public static ClasificacionCNO CreateClasificacionCNO()
        {
            // Uses the current year from the local clock and month 1, so the result changes from
            // one calendar year to the next.
            return CreateClasificacionCNO(DateTime.Now.Year, 1);
        }

        public static ClasificacionCNO CreateClasificacionCNO(int anyo, int mes)
        {
            return new ClasificacionCNO() { Anyo = anyo, Mes = mes };
        }

        public static GrupoCNO CreateGrupoCNO(string codigo, string descripcion)
        {
            // Applies the fluent setters to a fresh empty group, so both overloads start from the
            // same object.
            return CreateGrupoCNO()
                .WithCodigo(codigo)
                .WithDescripcion(descripcion);
        }
        public static GrupoCNO CreateGrupoCNO()
        {
            return new GrupoCNO();
        }
    }
}
