/*
 * Aligns the pay-and-guarantee concept group with code 49 with salary concepts 152 and 156. It
 * deletes entries whose salary concept is missing or outside that pair, creates a default entry
 * for each member the group lacks, and commits both steps with one SaveChanges. If no group has
 * code 49, nothing is changed or saved.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Unity;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class ConceptosPagasGarantiasUpdater : IUpdater
    {
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            int[] idConceptosSalariales = new int[] { 152, 156 };
            ConceptosPagasGarantias conceptosPagasGarantias = context.Set<ConceptosPagasGarantias>().Where(x => x.Codigo == 49).FirstOrDefault();
            if(conceptosPagasGarantias != null)
            {
                // ToList copies the matches first, so removing from Conceptos inside the loop does
                // not alter the sequence being enumerated. For example, entries with codes 152,
                // 200 and no concept leave only 152.
                foreach (ConceptoPagasGarantias conceptoPagasGarantias in conceptosPagasGarantias.Conceptos.Where(x => x.ConceptoSalarial == null || !idConceptosSalariales.Contains(x.ConceptoSalarial.Codigo)).ToList())
                {
                    conceptosPagasGarantias.Conceptos.Remove(conceptoPagasGarantias);
                    context.Set<ConceptoPagasGarantias>().Remove(conceptoPagasGarantias);
                }
                foreach(ConceptoSalarial conceptoSalarial in context.Set<ConceptoSalarial>().Where(x => idConceptosSalariales.Contains(x.Codigo)))
                {
                    // The first loop kept only entries with a non-null salary concept, so
                    // ConceptoSalarial can be dereferenced here. In the example above, 156 is
                    // missing and gets added.
                    if (!conceptosPagasGarantias.Conceptos.Any(x => x.ConceptoSalarial.Codigo.Equals(conceptoSalarial.Codigo)))
                    {
                        ConceptoPagasGarantias conceptoPagasGarantias = ConceptosPagasGarantiasFactory.CreateConceptoPagasGarantias();
                        conceptoPagasGarantias.GarantiasIT = false;
                        conceptoPagasGarantias.PagasExtra = false;
                        conceptoPagasGarantias.ProrrataPagasExtra = false;
                        conceptoPagasGarantias.DiasPaga = decimal.Zero;
                        conceptoPagasGarantias.AssignConceptoSalarial(conceptoSalarial);
                        conceptosPagasGarantias.AddConcepto(conceptoPagasGarantias);
                    }
                }
                context.SaveChanges();
            }
            
        }
    }
}
