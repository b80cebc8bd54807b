/*
 * Builds one contract-type row per listed enum value through the factory, adds them to the
 * context's set and saves at once, so the rows are in the database when Populate returns.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using System.Collections.Generic;
using System.Data.Entity;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Seeds the two contract types, temporary and fixed-discontinuous, without reporting progress.
    /// </summary>
    public class TipoContrato540Populater : IPopulater
    {
        public void Populate<TContext>(TContext context) where TContext : DbContext
        {
            // Only the enum values in this list get a row; any other member stays unseeded.
            IList<TipoContrato540> tiposContrato540 = new List<TipoContrato540>() 
                {
                TipoContrato540Factory.CreateTipoContrato540(TipoContrato540Enum.DuracionDeterminadaCcotizaTipoMinimo),
                TipoContrato540Factory.CreateTipoContrato540(TipoContrato540Enum.FijoDiscontinuo)
                };
            // Always inserts without checking for existing rows.
            context.Set<TipoContrato540>().AddRange(tiposContrato540);
            // SaveChanges commits both inserts in one transaction, so if the database rejects
            // either row it throws and neither is saved.
            context.SaveChanges();
        }
    }
}
