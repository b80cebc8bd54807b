/*
 * Adds rows of TipoTrabajadoresExcluidosCotizacionDesempleo read from a CSV stream and keyed by
 * Codigo. GetStream and CustomMappings from the CsvUpdater base feed Seeder.GetEntitiesFromStream,
 * each parsed row is inserted only when its Codigo is not yet stored, and all inserts are saved in
 * one SaveChanges call.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using System.Data.Entity;
using EntityFramework.Utilities;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters;

public class TipoTrabajadoresExcluidosCotizacionDesempleoUpdater : CsvUpdater<TipoTrabajadoresExcluidosCotizacionDesempleo>
{
    /// <summary>
    /// Declared with new, so it hides the base member: code that holds this object through its base
    /// type reads the base value, not this date.
    /// </summary>
    public new DateTime UltimaActualizacion => new DateTime(2023, 4, 11, 12, 0, 0);
    public override void Update<TContext>(TContext context)
    {
        var dataSet = context.Set<TipoTrabajadoresExcluidosCotizacionDesempleo>();

        var entities =
            Seeder.GetEntitiesFromStream<TipoTrabajadoresExcluidosCotizacionDesempleo>(GetStream(),
                CustomMappings<TContext>(context));

        foreach (var item in entities)
        {
            // Rows already stored are left untouched; a parsed row whose Codigo is present is
            // skipped rather than updated.
            if (!dataSet.Any(x => x.Codigo == item.Codigo))
            {
                context.Set<TipoTrabajadoresExcluidosCotizacionDesempleo>().Add(item);
            }
        }

        try
        {
            // Any save failure, such as a duplicate code, leaves no rows from this run and is
            // passed on to the caller.
            context.SaveChanges();
        }
        catch (Exception)
        {
            throw;
        }
    }

    protected override Expression<Func<TipoTrabajadoresExcluidosCotizacionDesempleo, object>> Identifier
    {
        // Codigo is the key expression this class hands to the CsvUpdater base.
        get { return x => x.Codigo; }
    }
}
