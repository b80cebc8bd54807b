/*
 * Repairs salary-concept links to CRA concepts by running four steps in a fixed order, each saving
 * its own changes. First, company agreement concepts and category concepts that lack CRA data copy
 * it from the master agreement with the same code and year. Second, each worker's salary concepts
 * are repointed to the agreement concept with the same code. Third, five CRA concepts are added
 * where their codes are not yet stored. Last, salary concepts are reassigned to one CRA row per
 * code, and the surplus rows are marked for removal.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class ConceptosCRAUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2018, 10, 3, 10, 0, 0);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Insertion runs before reassignment because the reassignment lookup only sees CRA
            // rows that are already stored.
            AsignarConceptoCRAConveniosEmpresa(context);
            AsignarConceptoTrabajadorCodigoConvenio(context);
            CrearConceptosCRA20181001(context);
            AsignarConceptoCRACorrecto(context);
        }
     

        /// <summary>
        /// Matches each company agreement to a master agreement on both Codigo and Anyo, using the
        /// first match. Concepts are matched by Codigo, and anything without a match is left
        /// untouched.
        /// </summary>
        private static void AsignarConceptoCRAConveniosEmpresa<TContext>(TContext context) where TContext : DbContext
        {
            var conveniosMaestros = context.Set<ConvenioMaestro>().ToList();
            var conveniosEmpresa = context.Set<ConvenioEmpresa>().ToList();
            if (conveniosEmpresa != null)
            {
                foreach (var convenioEmpresa in conveniosEmpresa)
                {
                    foreach (var concepto in convenioEmpresa.ConceptosSalariales)
                    {
                        // A concept missing either field gets both overwritten with the master's
                        // values, even if one of them was already set.
                        if (concepto.ConceptoCRA == null || concepto.OtrasRetribucionesClaveL == null)
                        {
                            var conveniomaestro =
                                conveniosMaestros.Where(
                                    x => x.Codigo == convenioEmpresa.Codigo && x.Anyo == convenioEmpresa.Anyo).FirstOrDefault();
                            if (conveniomaestro != null)
                            {
                                var conceptosalarial =
                                  conveniomaestro.ConceptosSalariales.Where(x => x.Codigo == concepto.Codigo)
                                      .FirstOrDefault();
                                // When the master agreement has no concept with this code, the
                                // company concept keeps its current values.
                                if (conceptosalarial != null)
                                {

                                    concepto.ConceptoCRA = conceptosalarial.ConceptoCRA;
                                    concepto.OtrasRetribucionesClaveL = conceptosalarial.OtrasRetribucionesClaveL;
                                }
                            }
                        }
                    }


                    foreach (var categoria in convenioEmpresa.Categorias)
                    {
                        // Categories with a null concept list are skipped.
                        if (categoria.ConceptosSalariales != null)
                        {
                            foreach (var conceptoCategoria in categoria.ConceptosSalariales)
                            {
                                if (conceptoCategoria.ConceptoSalarial.ConceptoCRA == null || conceptoCategoria.ConceptoSalarial.OtrasRetribucionesClaveL == null)
                                {
                                    var conveniomaestro =
                                         conveniosMaestros.Where(
                                             x => x.Codigo == convenioEmpresa.Codigo && x.Anyo == convenioEmpresa.Anyo).FirstOrDefault();
                                    if (conveniomaestro != null)
                                    {
                                        var conceptosalarial =
                                          conveniomaestro.ConceptosSalariales.Where(x => x.Codigo == conceptoCategoria.ConceptoSalarial.Codigo)
                                              .FirstOrDefault();
                                        if (conceptosalarial != null)
                                        {
                                            conceptoCategoria.ConceptoSalarial.ConceptoCRA = conceptosalarial.ConceptoCRA;
                                            conceptoCategoria.ConceptoSalarial.OtrasRetribucionesClaveL = conceptosalarial.OtrasRetribucionesClaveL;
                                            // Only category concepts are flagged as non-master
                                            // when filled. Agreement-level concepts filled above
                                            // keep their flag.
                                            conceptoCategoria.ConceptoSalarial.EsMaestro = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // One save covers both the agreement-level pass and the category pass.
            context.SaveChanges();
        }

        /// <summary>
        /// For every record, each worker salary concept has its master concept reference replaced
        /// by the first concept of the record's collective agreement that shares its Codigo. If
        /// there is no match, the reference is kept.
        /// </summary>
        private static void AsignarConceptoTrabajadorCodigoConvenio<TContext>(TContext context) where TContext : DbContext
        {
            var fichas = context.Set<Ficha>().ToList();
            foreach (var ficha in fichas)
            {
                if (ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador != null)
                {
                    foreach (var conceptoTrabajador in ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
                    {
                        if (ficha.DatosIdentificacion != null)

                        {
                            var conceptoconvenio =
                           ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(
                               x => x.Codigo == conceptoTrabajador.ConceptoSalarialMaestro.Codigo)
                               .FirstOrDefault();
                            if (conceptoconvenio != null)
                            {
                                // Swaps the reference to the agreement's own concept object, so
                                // later changes to that agreement concept apply to this worker
                                // concept.
                                conceptoTrabajador.ConceptoSalarialMaestro = conceptoconvenio;
                            }
                        }
                    }
                }
            }
            context.SaveChanges();
        }

     

        /// <summary>
        /// Existing CRA rows are compared only by Codigo. A stored row with one of these codes is
        /// neither duplicated nor has its description changed.
        /// </summary>
        private void CrearConceptosCRA20181001<TContext>(TContext context) where TContext : DbContext
        {
            List<ConceptoCRA> conceptosCRAExistente = context.Set<ConceptoCRA>().ToList();
            IList<ConceptoCRA> conceptosAInsertar = new List<ConceptoCRA>();

            var c0057 = new ConceptoCRA("0057", "Horas complementarias pactadas");
            var c0058 = new ConceptoCRA("0058", "Horas complementarias de aceptación voluntaria");
            var c0059 = new ConceptoCRA("0059", "Vacaciones no disfrutadas, retribuidas tras el fallecimiento del trabajador");
            var c0060 = new ConceptoCRA("0060", "Vacaciones retribuidas no disfrutadas. Cotización durante el contrato");
            var c0061 = new ConceptoCRA("0061", "Plus de transporte y de distancia. Utilización de medios colectivos aportados por la empresa");

            if (!conceptosCRAExistente.Any(x=>x.Codigo == c0057.Codigo)) 
                {
                conceptosAInsertar.Add(c0057);
            }
           
            if (!conceptosCRAExistente.Any(x => x.Codigo == c0058.Codigo))
            { 
                conceptosAInsertar.Add(c0058);
            }

            if (!conceptosCRAExistente.Any(x => x.Codigo == c0059.Codigo))
            {
                conceptosAInsertar.Add(c0059);
            }

            if (!conceptosCRAExistente.Any(x => x.Codigo == c0060.Codigo))
            {
                conceptosAInsertar.Add(c0060);
            }

            if (!conceptosCRAExistente.Any(x => x.Codigo == c0061.Codigo))
            {
                conceptosAInsertar.Add(c0061);
            }


            // If all five codes already exist, nothing is added and no save happens.
            if (conceptosAInsertar.Count >0) {
                context.Set<ConceptoCRA>().AddRange(conceptosAInsertar);
                context.SaveChanges();
            }
          
        }


        /// <summary>
        /// Loads the CRA list once, including rows added by the previous step. For each salary
        /// concept with a CRA, it takes the first loaded row with the same code. If that row's Id
        /// differs, the concept is moved onto it. Example: with rows for code "0057" loaded as Id 3
        /// then Id 9, a concept on 9 is moved to 3.
        /// </summary>
        private void AsignarConceptoCRACorrecto<TContext>(TContext context) where TContext : DbContext
        {
            IList<ConceptoCRA> conceptosCRAExistente = context.Set<ConceptoCRA>().ToList();
            var conceptosSalariales = context.Set<ConceptoSalarial>().ToList();
            foreach(var concepto in conceptosSalariales)
            {
                if (concepto.ConceptoCRA!=null)
                {
                    var conceptoCRA =
                          conceptosCRAExistente.Where(
                              x => x.Codigo == concepto.ConceptoCRA.Codigo).FirstOrDefault();

                    if (conceptoCRA.Id !=concepto.ConceptoCRA.Id)
                    {
                        concepto.ConceptoCRA = conceptoCRA; 
                    }

                }

            }

            // The reassignment is saved before duplicates are collected, so the concepts already
            // point at the rows that will be kept.
            context.SaveChanges();

            Dictionary<string, ConceptoCRA> conceptosCRAUnicos = new Dictionary<string, ConceptoCRA>(); 
                IList<ConceptoCRA> conceptosCRARepetidos = new List<ConceptoCRA>();


            // Walks the same list in the same order as the lookup above. The first row per code
            // goes into the dictionary and later ones are collected as repeats, so the kept rows
            // match the ones concepts were moved to.
            foreach (var conceptoCRA in conceptosCRAExistente)
            {
                if (!conceptosCRAUnicos.ContainsKey(conceptoCRA.Codigo))
                {
                    conceptosCRAUnicos.Add(conceptoCRA.Codigo, conceptoCRA);
                }
                else
                {
                    conceptosCRARepetidos.Add(conceptoCRA);
                }
            }
            // Marks the repeated rows as deleted in the context. No SaveChanges follows within
            // this method.
            context.Set<ConceptoCRA>().RemoveRange(conceptosCRARepetidos);



        }


    }
}
