/*
 * Adds each general master salary concept to every agreement that already has concepts but lacks
 * that concept's code. Update loads the distinct general concepts once and then walks the Convenio
 * set, creating a copy of each missing concept for that agreement. A single SaveChanges persists
 * the additions.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class ConceptosSalarialesGeneralesConvenioUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2022, 9, 15, 10, 0, 0);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            AnyadirConceptosGeneralesConvenio(context);
        }

        private static void AnyadirConceptosGeneralesConvenio<TContext>(TContext context) where TContext : DbContext
        {
            var lstConceptosGeneralesActuales = GetConceptosGenerales(context);

            if (lstConceptosGeneralesActuales != null && lstConceptosGeneralesActuales.Count > 0)
            {
                // The set is enumerated directly as a query rather than loaded into a list first.
                var lstConveniosGlobales = context.Set<Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.Convenio>();
                   
                foreach (var convenio in lstConveniosGlobales)
                {
                    foreach (var conceptoGeneral in lstConceptosGeneralesActuales)
                    {
                        // Agreements whose concept list is null or empty receive nothing; only
                        // agreements with at least one concept and no concept of the same Codigo
                        // get the copy.
                        if (convenio.ConceptosSalariales != null && convenio.ConceptosSalariales.Count > 0 &&
                            !convenio.ConceptosSalariales.Any(x => x.Codigo == conceptoGeneral.Codigo))
                        {
                            var nuevoConcepto = ConvenioFactory.CreateConceptoSalarialConvenio();
                            // The new agreement concept takes its values from the general concept,
                            // and ConceptoCRA is assigned explicitly afterwards.
                            nuevoConcepto = nuevoConcepto.CopyPropertyValuesFromDto(conceptoGeneral, true);
                            nuevoConcepto.ConceptoCRA = conceptoGeneral.ConceptoCRA;
                            convenio.AddConceptoSalarial(nuevoConcepto);
                        }
                    }
                }    
            }
            // SaveChanges runs even when no general concepts were found.
            context.SaveChanges();
        }
            
        private static IList<ConceptoSalarial> GetConceptosGenerales<TContext>(TContext context) where TContext : DbContext
        {
            // The specification filter combined with EsMaestro is applied in the query. Duplicates
            // are removed in memory after the first ToList, using ConceptoSalarialComparer.
            return context.Set<ConceptoSalarial>().Where(ConceptoSalarialSpecification.ConceptosSalarialesGeneralesConvenioFilter.And(x => x.EsMaestro)).ToList().Distinct(new ConceptoSalarialComparer()).ToList();
        }
    }
}
