/*
 * Loads every worker salary concept that has a master concept and fills, one value at a time, only
 * the nullable fields still unset with the master's value, so anything already set on a worker
 * concept is never overwritten. Concepts without a master are not touched, and all changes are
 * committed by one SaveChanges.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Worker salary items that hold no allowance or mileage flags of their own take the ones of their
    /// master concept.
    /// </summary>
    public class DietasKilometrajeUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 5, 1, 10, 0, 0);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // ToList materializes the filtered concepts before the loop reads each one's master
            // and changes it.
            foreach (var concepto in context.Set<ConceptoSalarialTrabajador>().Where(c => c.ConceptoSalarialMaestro != null).ToList())
            {
                var maestro = concepto.ConceptoSalarialMaestro;
                // Unlike the other fields, Dietas is filled by passing the whole master to
                // SetDietas rather than by copying one value.
                if (!concepto.Dietas.HasValue)
                    concepto.SetDietas(maestro);
                if (!concepto.DietaSinPernoctacionEspanya.HasValue)
                    concepto.DietaSinPernoctacionEspanya = maestro.DietaSinPernoctacionEspaña;
                if (!concepto.DietaPernoctacionExtranjero.HasValue)
                    concepto.DietaPernoctacionExtranjero = maestro.DietaPernoctacionExtranjero;
                if (!concepto.DietaSinPernoctacionExtranjero.HasValue)
                    concepto.DietaSinPernoctacionExtranjero = maestro.DietaSinPernoctacionExtranjero;
                if (!concepto.Kilometraje.HasValue)
                    concepto.Kilometraje = maestro.Kilometraje;
            }

            context.SaveChanges();
        }
    }
}
