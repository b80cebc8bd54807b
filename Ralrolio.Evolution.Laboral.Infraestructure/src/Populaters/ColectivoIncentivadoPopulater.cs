/*
 * Fills the ColectivoIncentivado table from CSV through the base populater. It then links each
 * Bonificacion already in the context to the ColectivoIncentivado whose Codigo equals its
 * CodigoColectInc, and saves both steps together at the end.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    class ColectivoIncentivadoPopulater : CsvPopulater<ColectivoIncentivado>
    {
        public override void Populate<TContext>(TContext context)
        {
            base.Populate(context);

            AssignColectivoIncentivado(context);

            context.SaveChanges();
        }

        private static void AssignColectivoIncentivado<TContext>(TContext context) where TContext : DbContext
        {
            foreach (var bonificacion in context.Set<Bonificacion>())
            {
                // A code with no match sets the reference to null.
                var colectivoIncentivado = context.Set<ColectivoIncentivado>().FirstOrDefault(c => c.Codigo == bonificacion.CodigoColectInc);

                bonificacion.ColectivoIncentivado = colectivoIncentivado;
            }
        }
    }
}
