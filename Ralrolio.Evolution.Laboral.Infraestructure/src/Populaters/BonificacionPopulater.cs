/*
 * Seeds Bonificacion entities from CSV. The override only forwards to the base populater and adds
 * no behaviour of its own.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    internal class BonificacionPopulater : CsvPopulater<Bonificacion>
    {
        public override void Populate<TContext>(TContext context)
        {
            base.Populate(context);
        }
    }
}
