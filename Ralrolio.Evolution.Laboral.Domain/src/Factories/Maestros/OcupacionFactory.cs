/*
 * Builds Ocupacion entities and their yearly PorcentajeOcupacion rows. The shorter overloads
 * funnel into the three-argument one, which sets the code and description and then passes each
 * percentage to the entity's AddPorcentaje.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    public class OcupacionFactory
    {
        public static Ocupacion CreateOcupacion()
        {
            return CreateOcupacion(default(string), default(string), default(IList<PorcentajeOcupacion>));
        }

        public static Ocupacion CreateOcupacion(string codigo)
        {
            return CreateOcupacion(codigo, default(string), default(IList<PorcentajeOcupacion>));
        }

        public static Ocupacion CreateOcupacion(string codigo, string descripcion, IList<PorcentajeOcupacion> porcentajesOcupacion)
        {
            var ocupacion = new Ocupacion()
            {
                Codigo = codigo,
                Descripcion = descripcion
            };

            // A null list, as the shorter overloads pass, leaves the occupation with no
            // percentages added; an empty list has the same effect.
            if (porcentajesOcupacion != null)
            {
                // ToList is needed because ForEach belongs to List, not IList. Rows go to
                // AddPorcentaje one at a time, in list order.
                porcentajesOcupacion.ToList().ForEach(x => ocupacion.AddPorcentaje(x));
            }

            return ocupacion;
        }

        public static PorcentajeOcupacion CreatePorcentajeOcupacion()
        {
            return new PorcentajeOcupacion();
        }

        public static PorcentajeOcupacion CreatePorcentajeOcupacion(int anyo, decimal porcentajeIMS, decimal porcentajeIT)
        {
            return new PorcentajeOcupacion()
            {
                Anyo = anyo,
                PorcentajeIMS = porcentajeIMS,
                PorcentajeIT = porcentajeIT
            };
        }
    }
}
