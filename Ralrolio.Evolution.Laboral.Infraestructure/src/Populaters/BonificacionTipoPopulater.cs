/*
 * Seeds BonificacionTipo rows from CSV and saves them. It then sets Tipo on every Bonificacion in
 * the context to the tipo whose Codigo equals its CodigoTipo.
 */
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    internal class BonificacionTipoPopulater : CsvPopulater<BonificacionTipo>
    {
        public override void Populate<TContext>(TContext context)
        {
            base.Populate(context);
            // The save must precede AssignTipostoBonificacion, because its query reads from the
            // database and would miss unsaved tipos.
            context.SaveChanges();
            AssignTipostoBonificacion(context);
        }

        private static void AssignTipostoBonificacion<TContext>(TContext context) where TContext : System.Data.Entity.DbContext
        {
            foreach (Bonificacion bonificacion in context.Set<Bonificacion>())
            {
                // The result is null when no tipo has that code.
                var tipo = context.Set<BonificacionTipo>().FirstOrDefault(c => c.Codigo == bonificacion.CodigoTipo);
                bonificacion.Tipo = tipo;
            }
        }
    }
}
