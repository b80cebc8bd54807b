/*
 * Deletes occupation-percentage rows from the context in two steps: every 2017 row when a specific
 * 2017 marker row is found, then every row whose year is 2025 or later. Both deletions are only
 * marked on the context through Remove and RemoveRange, so they reach the database when the
 * context is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Elimina los porcentajes de ocupación de los años 2025 y posteriores.
    /// </summary>
    public class EliminarPorcentajeOcupacionUpdater : IUpdater
    {
        public DateTime UltimaActualizacion { get { return new DateTime(2025, 12, 18, 12, 0, 0); } }

        public void Update<TContext>(TContext context) where TContext : System.Data.Entity.DbContext
        {
            /*Eliminar porcentajes a añadir del 2017*/
            if (context.Set<PorcentajeOcupacion>().Where(r => r.Anyo == 2017
                && r.Ocupacion.Codigo == "g"
                && r.PorcentajeIMS == 1.2M).Count() > 0)
            {

                // The marker check matches a single row, but once it matches, every 2017 row is
                // removed, whatever its occupation or percentage.
                var porcentajesOcupacion2017 = context.Set<PorcentajeOcupacion>().Where(r => r.Anyo == 2017);
                if (porcentajesOcupacion2017 != null && porcentajesOcupacion2017.Count() > 0)
                {
                    foreach (PorcentajeOcupacion porcentajeOcupacion in porcentajesOcupacion2017)
                    {
                        context.Set<PorcentajeOcupacion>().Remove(porcentajeOcupacion);
                    }
                }
            }

            // Eliminar porcentajes del 2025 en adelante
            List<PorcentajeOcupacion> lstPorcentajesEliminar = context.Set<PorcentajeOcupacion>().Where(r => r.Anyo >= 2025).ToList();
            // ToList above loads the rows first, so RemoveRange receives a fixed list. An empty
            // list removes nothing.
            context.Set<PorcentajeOcupacion>().RemoveRange(lstPorcentajesEliminar);
        }
    }
}
