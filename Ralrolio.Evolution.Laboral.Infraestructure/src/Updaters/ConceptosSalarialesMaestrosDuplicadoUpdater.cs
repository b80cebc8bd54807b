/*
 * Merges master ConceptoSalarial rows that share a Codigo into the row with the lowest Id.
 * References from ConceptoPagasGarantias and VariacionConceptoSalarialTrabajador to the other rows
 * are moved to it, and then those rows are removed. The references are moved before the rows are
 * removed, so no kept row points at a deleted concept. Changes are saved once per duplicated code.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Domain.Entities;
using System.Data.Entity.Migrations;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    class ConceptosSalarialesMaestrosDuplicadoUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2022, 05, 28, 10, 00, 00);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Grouping happens in memory after ToList, and codes with only one master row are left
            // untouched. For example, masters with Codigo 5 and Ids 3, 8 and 12 form one group of
            // three.
            foreach (KeyValuePair<int, List<ConceptoSalarial>> claveValor in context.Set<ConceptoSalarial>().Where(x => x.EsMaestro).ToList().GroupBy(x => x.Codigo).ToDictionary(x => x.Key, x => x.ToList()))
            {
                if (claveValor.Value.Count > 1)
                {
                    CorregirConceptoSalarial(claveValor, context);
                }
            }
        }

        private void CorregirConceptoSalarial<TContext>(KeyValuePair<int, List<ConceptoSalarial>> claveValor, TContext context) where TContext : DbContext
        {
            // With Ids 3, 8 and 12, minId is 3 and idsDuplicados becomes [8, 12].
            int minId = claveValor.Value.Min(x => x.Id);
            // This is never null, because minId was taken from the same list.
            ConceptoSalarial conceptoOriginal = claveValor.Value.FirstOrDefault(x => x.Id == minId);

            IList<int> idsDuplicados = claveValor.Value.Select(x => x.Id).Where(x => x != minId).ToList();

            // Both reference updates must come before the deletion below, so that SaveChanges does
            // not keep links to removed concepts.
            ActualizarConceptosPagasGarantias(context, conceptoOriginal, idsDuplicados);
            ActualizarVariacionConceptoSalarialTrabajador(context, conceptoOriginal, idsDuplicados);
            BorrarConceptosDuplicados(claveValor, context, minId);
            // Saving per group means the groups already handled stay saved if a later group fails.
            context.SaveChanges();
        }

        private static void ActualizarVariacionConceptoSalarialTrabajador<TContext>(TContext context, ConceptoSalarial conceptoOriginal, IList<int> idsDuplicados) where TContext : DbContext
        {
            // Uses the overload that takes only the ids, which returns the matching variations as
            // a list.
            foreach (VariacionConceptoSalarialTrabajador variacionConceptoSalarialTrabajador in ActualizarVariacionConceptoSalarialTrabajador(context, idsDuplicados))
            {
                variacionConceptoSalarialTrabajador.Concepto = conceptoOriginal;
                context.Set<VariacionConceptoSalarialTrabajador>().AddOrUpdate(variacionConceptoSalarialTrabajador);
            }
        }

        /// <summary>
        /// Only variations whose concept is itself a master are picked up.
        /// </summary>
        private static IList<VariacionConceptoSalarialTrabajador> ActualizarVariacionConceptoSalarialTrabajador<TContext>(TContext context, IList<int> idsDuplicados) where TContext : DbContext
        {
            return context.Set<VariacionConceptoSalarialTrabajador>().Where(x => x.Concepto != null && x.Concepto.EsMaestro && idsDuplicados.Contains(x.Concepto.Id)).ToList();
        }

        private static void ActualizarConceptosPagasGarantias<TContext>(TContext context, ConceptoSalarial conceptoOriginal, IList<int> idsDuplicados) where TContext : DbContext
        {
            // Unlike the variations, these rows are matched by Id alone, without checking
            // EsMaestro.
            foreach (ConceptoPagasGarantias conceptoPagasGarantia in context.Set<ConceptoPagasGarantias>().Where(x => x.ConceptoSalarial != null && idsDuplicados.Contains(x.ConceptoSalarial.Id)).ToList())
            {
                conceptoPagasGarantia.ConceptoSalarial = conceptoOriginal;
                context.Set<ConceptoPagasGarantias>().AddOrUpdate(conceptoPagasGarantia);
            }
        }

        private void BorrarConceptosDuplicados<TContext>(KeyValuePair<int, List<ConceptoSalarial>> claveValor, TContext context, int minId) where TContext : DbContext
        {
            // Removes every row in the group except the one whose Id equals minId.
            for (int i = 0; i < claveValor.Value.Count; i++)
            {
                if (claveValor.Value[i].Id != minId)
                {
                    context.Set<ConceptoSalarial>().Remove(claveValor.Value[i]);
                }
            }
        }
    }
}
