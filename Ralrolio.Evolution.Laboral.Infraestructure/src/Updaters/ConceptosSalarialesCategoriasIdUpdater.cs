/*
 * Makes the salary-concept references inside agreement categories point at the concept objects
 * that the same agreement owns, matching them by Codigo. Update runs one pass over ConvenioMaestro
 * rows and then an identical pass over ConvenioEmpresa rows, and each pass calls SaveChanges once.
 * Within a category, a concept's link and the links of its associated concepts are swapped for the
 * agreement's concept that has the same code whenever the Ids differ. The included-concept list of
 * each seniority line is rebuilt from its codes, and any code the agreement lacks is dropped.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class ConceptosSalarialesCategoriasIdUpdater : IUpdater
    {
        /// <summary>
        /// A fixed timestamp is built on every read, and the stored data never changes it.
        /// </summary>
        public DateTime UltimaActualizacion => new DateTime(2023, 8, 3, 11, 0, 0);

        /// <summary>
        /// Master agreements are processed and saved before company agreements, so a failure in the
        /// second pass leaves the first pass's changes already committed.
        /// </summary>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            ActualizarConceptosSalarialesIdCategorias(context);

            ActualizarConceptosSalarialesIdCategoriasConvenioEmpresa(context);
        }

        private static void ActualizarConceptosSalarialesIdCategorias<TContext>(TContext context) where TContext : DbContext
        {
            // All master agreements are loaded into memory and then changed in place, so the
            // single SaveChanges at the end persists every change made during the walk.
            var lstConvenios = context.Set<ConvenioMaestro>().ToList();

            if (lstConvenios != null && lstConvenios.Count > 0)
            {
                foreach (var convenio in lstConvenios)
                {
                    // A null agreement, or an agreement with a null or empty category list, is
                    // skipped without error.
                    if (convenio != null && convenio.Categorias != null && convenio.Categorias.Count > 0)
                    {
                        foreach (var cat in convenio.Categorias)
                        {
                            if (cat != null)
                            {
                                if (cat.ConceptosSalariales != null && cat.ConceptosSalariales.Count > 0)
                                {
                                    foreach (var concepto in cat.ConceptosSalariales)
                                    {
                                        if (concepto != null && concepto.ConceptoSalarial != null)
                                        {
                                            // The lookup is limited to this agreement's own
                                            // concepts, and when several share a code the first
                                            // one wins. For example, a category link to a concept
                                            // with code 5 and Id 90 resolves to the agreement's
                                            // code-5 concept, say Id 12.
                                            var conceptoAux = convenio.ConceptosSalariales.Where(x => x.Codigo == concepto.ConceptoSalarial.Codigo).FirstOrDefault();

                                            // The link is replaced only when the match has a
                                            // different Id. Links that already point at the
                                            // agreement's concept, and codes with no match in the
                                            // agreement, stay as they are.
                                            if (conceptoAux != null && conceptoAux.Id != concepto.ConceptoSalarial.Id)
                                            {
                                                concepto.WithConceptoSalarial(conceptoAux);
                                            }

                                            // Associated concepts are resolved with the same code
                                            // match against the same agreement. The conceptoAux
                                            // variable is reused here, so the result of the outer
                                            // lookup is no longer needed at this point.
                                            if (concepto.ConceptosAsociados != null && concepto.ConceptosAsociados.Count > 0)
                                            {
                                                foreach (var conceptoAsociado in concepto.ConceptosAsociados)
                                                {
                                                    if (conceptoAsociado != null && conceptoAsociado.ConceptoSalarial != null)
                                                    {
                                                        conceptoAux = convenio.ConceptosSalariales.Where(x => x.Codigo == conceptoAsociado.ConceptoSalarial.Codigo).FirstOrDefault();

                                                        if (conceptoAux != null && conceptoAux.Id != conceptoAsociado.ConceptoSalarial.Id)
                                                        {
                                                            conceptoAsociado.WithConceptoSalarial(conceptoAux);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Seniority lines are handled separately from concept links: their
                                // included concepts are replaced outright rather than compared by
                                // Id.
                                if (cat.DatosAntiguedad != null && cat.DatosAntiguedad.Lineas != null)
                                {
                                    foreach (var linea in cat.DatosAntiguedad.Lineas)
                                    {
                                        if (linea.ConceptosIncluidos != null && linea.ConceptosIncluidos.Count > 0)
                                        {
                                            // The codes are copied first because the Clear below
                                            // empties the collection that holds them.
                                            List<int> idsConceptosInc = linea.ConceptosIncluidos.Select(x => x.Codigo).ToList();

                                            // After the Clear, the list contains only what the
                                            // loop re-adds.
                                            linea.ConceptosIncluidos.Clear();

                                            foreach (var codigo in idsConceptosInc)
                                            {
                                                // Each stored code is looked up again in the
                                                // agreement. For example, included codes {3, 7}
                                                // against an agreement that has only code 3 leave
                                                // the line holding just the agreement's code-3
                                                // concept.
                                                ConceptoSalarialConvenio cs = convenio.ConceptosSalariales.Where(x => x.Codigo == codigo).FirstOrDefault();

                                                // A code with no match in the agreement is dropped
                                                // from the line rather than kept with its old
                                                // reference.
                                                if (cs != null)
                                                {
                                                    linea.ConceptosIncluidos.Add(cs);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The save happens only when at least one master agreement was loaded; otherwise
                // nothing is written.
                context.SaveChanges();
            }
        }

        /// <summary>
        /// This is the same walk and the same matching rules as the master pass, applied to company
        /// agreements against each company agreement's own concept list, with a separate
        /// SaveChanges.
        /// </summary>
        private static void ActualizarConceptosSalarialesIdCategoriasConvenioEmpresa<TContext>(TContext context) where TContext : DbContext
        {
            var lstConvenios = context.Set<ConvenioEmpresa>().ToList();

            if (lstConvenios != null && lstConvenios.Count > 0)
            {
                foreach (var convenio in lstConvenios)
                {
                    if (convenio != null && convenio.Categorias != null && convenio.Categorias.Count > 0)
                    {
                        foreach (var cat in convenio.Categorias)
                        {
                            if (cat != null)
                            {
                                if (cat.ConceptosSalariales != null && cat.ConceptosSalariales.Count > 0)
                                {
                                    foreach (var concepto in cat.ConceptosSalariales)
                                    {
                                        if (concepto != null && concepto.ConceptoSalarial != null)
                                        {
                                            var conceptoAux = convenio.ConceptosSalariales.Where(x => x.Codigo == concepto.ConceptoSalarial.Codigo).FirstOrDefault();

                                            if (conceptoAux != null && conceptoAux.Id != concepto.ConceptoSalarial.Id)
                                            {
                                                concepto.WithConceptoSalarial(conceptoAux);
                                            }

                                            if (concepto.ConceptosAsociados != null && concepto.ConceptosAsociados.Count > 0)
                                            {
                                                foreach (var conceptoAsociado in concepto.ConceptosAsociados)
                                                {
                                                    if (conceptoAsociado != null && conceptoAsociado.ConceptoSalarial != null)
                                                    {
                                                        conceptoAux = convenio.ConceptosSalariales.Where(x => x.Codigo == conceptoAsociado.ConceptoSalarial.Codigo).FirstOrDefault();

                                                        if (conceptoAux != null && conceptoAux.Id != conceptoAsociado.ConceptoSalarial.Id)
                                                        {
                                                            conceptoAsociado.WithConceptoSalarial(conceptoAux);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                if (cat.DatosAntiguedad != null && cat.DatosAntiguedad.Lineas != null)
                                {
                                    foreach (var linea in cat.DatosAntiguedad.Lineas)
                                    {
                                        if (linea.ConceptosIncluidos != null && linea.ConceptosIncluidos.Count > 0)
                                        {
                                            List<int> idsConceptosInc = linea.ConceptosIncluidos.Select(x => x.Codigo).ToList();

                                            linea.ConceptosIncluidos.Clear();

                                            foreach (var codigo in idsConceptosInc)
                                            {
                                                ConceptoSalarialConvenio cs = convenio.ConceptosSalariales.Where(x => x.Codigo == codigo).FirstOrDefault();

                                                if (cs != null)
                                                {
                                                    linea.ConceptosIncluidos.Add(cs);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                context.SaveChanges();
            }
        }
    }
}
