/*
 * Deletes each BaseCotizacion whose Ejercicio is 2025 or later, together with the
 * CotizacionFormacion it references, using the DbContext passed to Update. Update forwards to a
 * private method that loads the matching bases, marks each linked formacion row for removal, then
 * marks the bases themselves. SaveChanges is not called here, so nothing is written until the
 * caller saves.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    class EliminarBasesCotizacionUpdater : IUpdater
    {
        #region IUpdater Members

        public DateTime UltimaActualizacion => new DateTime(2025, 12, 18, 11, 0, 0);

        public void Update<TContext>(TContext context)
            where TContext : DbContext
        {
            EliminarBasesCotizacion(context);
        }

        private void EliminarBasesCotizacion(DbContext context)
        {
            // ToList loads the bases into memory so the loop can run further queries without
            // iterating an open query.
            var listaBases = context.Set<BaseCotizacion>().Where(x => x.Ejercicio >= 2025).ToList();
            if (listaBases != null)
            {
                foreach(BaseCotizacion baseCotizacion in listaBases)
                {
                    if (baseCotizacion.CotizacionFormacion != null)
                    {
                        // The referenced row is looked up again by its Id, and every row matched
                        // by that Id is removed.
                        List<CotizacionFormacion> listaCotizacion = context.Set<CotizacionFormacion>().Where(x => x.Id == baseCotizacion.CotizacionFormacion.Id).ToList();
                        if (listaCotizacion != null && listaCotizacion.Count > 0)
                        {
                            context.Set<CotizacionFormacion>().RemoveRange(listaCotizacion);                            
                        }
                    }
                }
                // Bases are marked for removal after their formacion rows.
                context.Set<BaseCotizacion>().RemoveRange(listaBases);
            }
        }

        #endregion
    }
}
