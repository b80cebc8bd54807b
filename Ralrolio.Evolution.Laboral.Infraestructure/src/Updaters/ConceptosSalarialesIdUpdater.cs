/*
 * Re-points the salary concepts, collective agreements and categories held by company agreements
 * and by worker records at the entities in the matching agreement's own collections, matching on
 * Codigo (and Anyo for agreements). Update runs three passes in a fixed order: category concepts
 * and seniority lines inside each ConvenioEmpresa, then the agreement and category of each
 * worker's Ficha, then the salary concepts of each Ficha. Each pass loads its whole set into
 * memory. It swaps a reference only where a code match with a different Id exists, and it calls
 * SaveChanges at its end. The third pass looks concepts up in the Ficha's ConvenioColectivo, so it
 * relies on the second pass having already replaced that agreement.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class ConceptosSalarialesIdUpdater : IUpdater
    {
        /// <summary>
        /// Establece el último cambio en el fichero
        /// </summary>
        public DateTime UltimaActualizacion => new DateTime(2021, 2, 23, 11, 0, 0);

        /// <summary>
        /// Each step saves its own changes before the next one starts.
        /// </summary>
        public void Update<TContext>(TContext context)
            where TContext : DbContext
        {
            ActualizarConceptosSalarialesIdCategoriasEmpresa(context);
            ActualizarConvenioCategoriaAsociadoTrabajador(context);
                // Runs after the agreement pass above, because it resolves concepts through the
                // agreement each Ficha now points to.
                ActualizarConceptosSalarialesIdFichaTrabajador(context);

        }

        /// <summary>
        /// Actualiza en los conceptos salariales de las categorías de las empresas
        /// Si tenía un código los cambia por el Id, y si ya tenía un Id lo actualiza el colección de convenios de la categoría procesada.
        /// </summary>
        /// <typeparam name="TContext"></typeparam>
        /// <param name="context"></param>
        private static void ActualizarConceptosSalarialesIdCategoriasEmpresa<TContext>(TContext context)
            where TContext : DbContext
        {
            var convenios = context.Set<ConvenioEmpresa>().ToList();

            if (convenios != null && convenios.Count > 0)
            {
                foreach(var convenio in convenios)
                {
                    if (convenio != null && convenio.Categorias != null && convenio.Categorias.Count > 0)
                    {
                        foreach(var categoria in convenio.Categorias)
                        {
                            if(categoria != null)
                            {
                                // Cambios en los conceptos salariales
                                if(categoria.ConceptosSalariales != null && categoria.ConceptosSalariales.Count > 0)
                                {
                                    foreach(var concepto in categoria.ConceptosSalariales)
                                    {
                                        if(concepto != null && concepto.ConceptoSalarial != null)
                                        {
                                            // Resolves by code inside the same agreement. With
                                            // duplicate codes the first match wins, and with no
                                            // match the reference is left as it is.
                                            var csConvenio = convenio.ConceptosSalariales.Where(x => x.Codigo == concepto.ConceptoSalarial.Codigo).FirstOrDefault();
                                            // Comparing Ids skips reassignment when the concept
                                            // already points at the agreement's entity. For
                                            // example, code "X" with Id 5 against the agreement's
                                            // "X" with Id 9 is swapped to Id 9.
                                            if(csConvenio != null && csConvenio.Id != concepto.ConceptoSalarial.Id)
                                            {
                                                concepto.WithConceptoSalarial(csConvenio);  
                                            }

                                            // Associated concepts are processed even when their
                                            // parent concept found no match in the agreement.
                                            if(concepto.ConceptosAsociados != null && concepto.ConceptosAsociados.Count > 0)
                                            {
                                                foreach(var conceptoAsociado in concepto.ConceptosAsociados)
                                                {
                                                    if(conceptoAsociado != null && conceptoAsociado.ConceptoSalarial != null)
                                                    {
                                                        // Reuses csConvenio. Each associated concept is
                                                        // looked up by its own code, independent of the
                                                        // parent's result.
                                                        csConvenio = convenio.ConceptosSalariales.Where(x => x.Codigo == conceptoAsociado.ConceptoSalarial.Codigo).FirstOrDefault();
                                                        if (csConvenio != null && csConvenio.Id != conceptoAsociado.ConceptoSalarial.Id)
                                                        {
                                                            conceptoAsociado.WithConceptoSalarial(csConvenio);
                                                        }

                                                    }
                                                }
                                            }                                       
                                        }                                                
                                    }
                                }
                                
                                // Cambios en los datos de antigüedad
                                if(categoria.DatosAntiguedad != null && categoria.DatosAntiguedad.Lineas != null)
                                {
                                    foreach(var linea in categoria.DatosAntiguedad.Lineas)
                                    {
                                        if (linea.ConceptosIncluidos != null && linea.ConceptosIncluidos.Count > 0)
                                        {
                                            // The codes are copied before Clear, because after
                                            // Clear the collection no longer holds them. The list
                                            // is then rebuilt from the agreement's entities.
                                            var codigos = linea.ConceptosIncluidos.Select(x => x.Codigo).ToList();
                                            linea.ConceptosIncluidos.Clear();

                                            foreach (var codigo in codigos)
                                            {
                                                // Codes with no match in the agreement are dropped
                                                // from the line. A line holding codes A and B, where
                                                // the agreement only has A, ends up holding just A's
                                                // entity. Unlike the concept passes, the line is
                                                // rebuilt even when the Ids already match.
                                                var cs = convenio.ConceptosSalariales.Where(x => x.Codigo == codigo).FirstOrDefault();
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

                // Saves only when at least one agreement was loaded.
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Ajusta el convenio asociado a la ficha del trabajador igual y el identificador de la categoría, para que coincidan con los nuevos identificadores de la tabla maestra.
        /// </summary>
        /// <typeparam name="TContext"></typeparam>
        /// <param name="context"></param>
        private void ActualizarConvenioCategoriaAsociadoTrabajador<TContext>(TContext context)
            where TContext : DbContext
        {
            var trabajadores = context.Set<Trabajador>().ToList();
            if (trabajadores != null)
            {
                foreach (var trabajador in trabajadores)
                {
                    foreach (var ficha in trabajador.Fichas)
                    {
                        if (ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.ConvenioColectivo != null )
                        {
                            // Looks first among the work centre's agreements, matching both Anyo
                            // and Codigo of the agreement the Ficha currently references.
                            var nuevoConvenio = ficha.DatosIdentificacion.CentroTrabajo.Convenios.ToList().Where(x => x.Anyo == ficha.DatosIdentificacion.ConvenioColectivo.Anyo && x.Codigo == ficha.DatosIdentificacion.ConvenioColectivo.Codigo).FirstOrDefault();
                            if(nuevoConvenio == null)
                            {
                                // Falls back to the agreements of the company's MainCentro when
                                // the work centre has no match.
                                nuevoConvenio = trabajador.Empresa.MainCentro.Convenios.ToList().Where(x => x.Anyo == ficha.DatosIdentificacion.ConvenioColectivo.Anyo && x.Codigo == ficha.DatosIdentificacion.ConvenioColectivo.Codigo).FirstOrDefault();
                            }
                            // The category is only re-resolved when the agreement itself was
                            // replaced. A Ficha whose agreement already has the right Id keeps its
                            // category untouched.
                            if (nuevoConvenio != null && nuevoConvenio.Id != ficha.DatosIdentificacion.ConvenioColectivo.Id)
                            {
                                ficha.DatosIdentificacion.ConvenioColectivo = nuevoConvenio;
                                if (ficha.DatosIdentificacion.CategoriaConvenio != null)
                                {
                                    // The category is matched by code within the new agreement. If
                                    // the new agreement has no category with that code, the old
                                    // category reference is kept.
                                    var nuevaCategoria = nuevoConvenio.Categorias.Where(x => x.Codigo == ficha.DatosIdentificacion.CategoriaConvenio.Codigo).FirstOrDefault();
                                    if (nuevaCategoria != null && ficha.DatosIdentificacion.CategoriaConvenio.Id != nuevaCategoria.Id)
                                    {
                                        ficha.DatosIdentificacion.CategoriaConvenio = nuevaCategoria;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Unlike the other two passes, this pass saves even when no workers were processed.
            context.SaveChanges();
        }

        /// <summary>
        /// Actualiza en los conceptos salariales de la ficha los cambios de código por identificadores
        /// </summary>
        /// <typeparam name="TContext"></typeparam>
        /// <param name="context"></param>
        private static void ActualizarConceptosSalarialesIdFichaTrabajador<TContext>(TContext context) where TContext : DbContext
        {
            var fichas = context.Set<Ficha>().ToList();

            if(fichas != null && fichas.Count>0)
            {
                foreach(var ficha in fichas)
                {
                    // A Ficha is only processed when it has an agreement to resolve against and at
                    // least one worker salary concept.
                    if(ficha != null && ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.ConvenioColectivo != null &&
                        ficha.DatosConceptosSalariales != null && ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador != null && ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Count>0)
                    {
                        foreach(var concepto in ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
                        {
                            if(concepto != null && concepto.ConceptoSalarialMaestro != null)
                            {
                                // Resolution is against the Ficha's own agreement, which
                                // ActualizarConvenioCategoriaAsociadoTrabajador may just have
                                // replaced. Concepts whose code is not in that agreement keep
                                // their reference.
                                var cs = ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo == concepto.ConceptoSalarialMaestro.Codigo).FirstOrDefault();
                                if(cs != null && cs.Id != concepto.ConceptoSalarialMaestro.Id)
                                {
                                    concepto.WithConceptoSalarial(cs);
                                }

                                if(concepto.ConceptosAsociados != null && concepto.ConceptosAsociados.Count>0)
                                {
                                    // Associated concepts are resolved against the same agreement,
                                    // whether or not the parent concept matched.
                                    foreach(var conceptoAsociado in concepto.ConceptosAsociados)
                                    {
                                        if(conceptoAsociado != null && conceptoAsociado.ConceptoSalarialMaestro != null)
                                        {
                                            cs = ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.Codigo == conceptoAsociado.ConceptoSalarialMaestro.Codigo).FirstOrDefault();
                                            if (cs != null && cs.Id != conceptoAsociado.ConceptoSalarialMaestro.Id)
                                            {
                                                conceptoAsociado.WithConceptoSalarial(cs);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Saves only when at least one Ficha was loaded.
                context.SaveChanges();
            }
        }
    }
}
