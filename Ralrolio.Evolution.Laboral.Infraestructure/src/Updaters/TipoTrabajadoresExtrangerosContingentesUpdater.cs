/*
 * Makes sure the two TipoTrabajadoresExtrangerosContingentes entries built by the factory for
 * ExtranjeroNoResidenteAltaIrregular and ExtranjeroNoResidenteCotizacionOrdinaria exist, matching
 * stored rows by Value, and saves both in one call.
 */
using System.Data.Entity;
using System.Data.Entity.Migrations;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters;

public class TipoTrabajadoresExtrangerosContingentesUpdater : IUpdater
{
    public void Update<TContext>(TContext context) where TContext : DbContext
    {
        // AddOrUpdate inserts the object when no row has the same Value and otherwise copies its
        // values onto the stored row, so running this again adds no duplicates.
        context.Set<TipoTrabajadoresExtrangerosContingentes>().AddOrUpdate(
            x => x.Value, 
            new TipoTrabajadoresExtrangerosContingentes[]
            {
                TipoTrabajadoresExtrangerosContingentesFactory.CreateTipoTrabajadoresExtrangerosContingentes(TipoTrabajadoresExtrangerosContingentesEnum.ExtranjeroNoResidenteAltaIrregular),
            });
        context.Set<TipoTrabajadoresExtrangerosContingentes>().AddOrUpdate(
            x => x.Value, 
            new TipoTrabajadoresExtrangerosContingentes[]
            {
                TipoTrabajadoresExtrangerosContingentesFactory.CreateTipoTrabajadoresExtrangerosContingentes(TipoTrabajadoresExtrangerosContingentesEnum.ExtranjeroNoResidenteCotizacionOrdinaria),
            });
        // Both AddOrUpdate calls only stage their changes; nothing reaches the database until this
        // save.
        context.SaveChanges();
    }
}
