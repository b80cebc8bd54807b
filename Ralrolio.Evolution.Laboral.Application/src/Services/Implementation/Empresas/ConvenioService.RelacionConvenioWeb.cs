/*
 * Pairs items from a remote convenio with the records of the newest local ConvenioMaestro whose
 * social-security code equals the input's CodigoRegistro. Each method takes that master, gets the
 * remote convenio list from a service client, and picks the entry whose CodCuestionario matches.
 * It then builds one relation DTO per remote item. The origin side is always set, and the local
 * side is set only when a local item's name matches case-insensitively. With null input, no master
 * or no remote match, the result is an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;





namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto,ConvenioListDto>, IConvenioService
    {
        /// <summary>
        /// Returns one entry per remote salary concept, in remote order. ConceptoRelacion stays
        /// unset when no local concept shares its name.
        /// </summary>
        public IList<ConceptoSalarialConvenioRelacionDto> GetConceptosSalarialConvenioRelacionClienteWeb(ConvenioWebListDto convenioServidor)
        {
            IList<ConceptoSalarialConvenioRelacionDto> conceptosEquivalente = new List<ConceptoSalarialConvenioRelacionDto>();


            // Null input skips all lookups, so callers get an empty list rather than null.
            if (convenioServidor != null)
            {
                // Several masters can share a code across years, and descending Anyo picks the
                // newest. For example, 2021 wins over 2019.
                var conveniomaestro =
                    RepositoryFactory.GetAll<ConvenioMaestro>().Where(x => x.ConvenioSeguridadSocial!=null && x.ConvenioSeguridadSocial.Codigo== convenioServidor.CodigoRegistro).OrderByDescending(x => x.Anyo).FirstOrDefault();

                if (conveniomaestro!=null)
                {
                    // The full remote list is fetched on every call and filtered in memory. Only
                    // the first entry with the master's CodCuestionario is used.
                    SC_Convenios.ServiceConvenioClient clientConvenio = new SC_Convenios.ServiceConvenioClient();
                    var convenioResult =
                        clientConvenio.GetConvenios()
                            .Where(z => z.CodCuestionario == conveniomaestro.CodCuestionario)
                            .FirstOrDefault();
                    // The client is closed before the loop, which only reads the entry already
                    // taken by FirstOrDefault.
                    clientConvenio.Close();
                    if (convenioResult == null)
                        return conceptosEquivalente;

                    foreach (var conceptoServidor in convenioResult.ConceptosSalariales)
                    {
                        var conceptoSalarialConvenio = new ConceptoSalarialConvenioRelacionDto();
                        conceptoSalarialConvenio.ConceptoOrigen =
                            conceptoServidor.ProjectedAs<ConceptoSalarialListDto>();
                        // Names are compared after ToUpper, so "Plus Transporte" matches "PLUS
                        // TRANSPORTE". Entries without a ConceptoAdministracionCampo are skipped.
                        var concepto =
                            conveniomaestro.ConceptosSalariales.Where(
                                x => x.ConceptoAdministracionCampo != null &&
                                     x.ConceptoAdministracionCampo.Nombre.ToUpper() ==
                                     conceptoServidor.Nombre.ToUpper()).FirstOrDefault();

                        // The ConceptoSalarial name is tried only when the first lookup found
                        // nothing, so an administration-field match takes priority.
                        if(concepto==null)
                        concepto =
                           conveniomaestro.ConceptosSalariales.Where(
                               x => x.ConceptoSalarial != null &&
                                    x.ConceptoSalarial.Nombre.ToUpper() ==
                                    conceptoServidor.Nombre.ToUpper()).FirstOrDefault();

                        if (concepto != null)
                            conceptoSalarialConvenio.ConceptoRelacion =
                                concepto.ProjectedAs<ConceptoSalarialListDto>();

                        // Unmatched remote concepts are still added, so the caller can see which
                        // ones lack a local counterpart.
                        conceptosEquivalente.Add(conceptoSalarialConvenio);
                    }

                }
            }


            return conceptosEquivalente;
        }


        /// <summary>
        /// Works like the salary-concept method, but for categories, and fills CategoriaOrigen and
        /// CategoriaRelacion.
        /// </summary>
        public IList<CategoriaConvenioRelacionDto> GetCategoriaConvenioRelacion(ConvenioWebListDto convenioServidor)
        {
            IList<CategoriaConvenioRelacionDto> categoriaRelacion = new List<CategoriaConvenioRelacionDto>();

            if (convenioServidor != null)
            {
                var conveniomaestro =
                    RepositoryFactory.GetAll<ConvenioMaestro>()
                        .Where(
                            x =>
                                x.ConvenioSeguridadSocial != null &&
                                x.ConvenioSeguridadSocial.Codigo == convenioServidor.CodigoRegistro)
                        .OrderByDescending(x => x.Anyo)
                        .FirstOrDefault();

                if (conveniomaestro != null)
                {
                    SC_Convenios.ServiceConvenioClient clientConvenio = new SC_Convenios.ServiceConvenioClient();
                    var convenioResult =
                        clientConvenio.GetConvenios()
                            .Where(z => z.CodCuestionario == conveniomaestro.CodCuestionario)
                            .FirstOrDefault();
                    clientConvenio.Close();
                    if (convenioResult == null)
                        return categoriaRelacion;

                    // DistinctBy on Codigo keeps the first category for each code. For example,
                    // two remote categories with the same code produce a single relation entry.
                    foreach (var categoriaServidor in convenioResult.Categorias.DistinctBy(x=>x.Codigo))
                    {
                        var categoriaConvenio = new CategoriaConvenioRelacionDto();
                        categoriaConvenio.CategoriaOrigen =
                            categoriaServidor.ProjectedAs<CategoriaListDto>();
                        var categoriaRegistro =
                            conveniomaestro.Categorias.Where(
                                x => x.ConceptoAdministracionCampo != null &&
                                     x.ConceptoAdministracionCampo.Nombre.ToUpper() ==
                                     categoriaServidor.Nombre.ToUpper()).FirstOrDefault();

                        // The CategoriaMaestro name is the fallback when no category's
                        // administration-field name matches.
                        if (categoriaRegistro == null)
                            categoriaRegistro =
                               conveniomaestro.Categorias.Where(
                                   x => x.CategoriaMaestro != null &&
                                        x.CategoriaMaestro.Nombre.ToUpper() ==
                                        categoriaServidor.Nombre.ToUpper()).FirstOrDefault();

                        if (categoriaRegistro != null)
                            categoriaConvenio.CategoriaRelacion =
                                categoriaRegistro.ProjectedAs<CategoriaListDto>();

                        // An entry is added even without CategoriaRelacion, so every distinct
                        // remote category appears once.
                        categoriaRelacion.Add(categoriaConvenio);
                    }

                }
            }

            // The list may be empty when the master or the remote convenio was not found.
            return categoriaRelacion;
        }
    

    }


}
