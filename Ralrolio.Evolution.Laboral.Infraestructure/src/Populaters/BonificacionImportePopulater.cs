/*
 * Seeds BonificacionImporte rows through the CSV base populater and saves them. It then links
 * every Bonificacion in the context to the importe whose Codigo equals its
 * CodigoPorcentajeImporte.
 */
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    internal class BonificacionImportePopulater : CsvPopulater<BonificacionImporte>
    {
        public override void Populate<TContext>(TContext context)
        {
            base.Populate(context);
            // The save must come first because the lookup below queries the database and would not
            // find unsaved importes.
            context.SaveChanges();
            AssignPorcentajeImporte(context);
        }

        private static void AssignPorcentajeImporte<TContext>(TContext context) where TContext : System.Data.Entity.DbContext
        {
            foreach (Bonificacion bonificacion in context.Set<Bonificacion>())
            {
                // A Bonificacion whose code matches no importe gets null.
                var importe = context.Set<BonificacionImporte>().FirstOrDefault(c => c.Codigo == bonificacion.CodigoPorcentajeImporte);
                bonificacion.PorcentajeImporte = importe;
            }
        }
    }
}
