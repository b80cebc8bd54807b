/*
 * Copies a convenio DTO's child data onto its entity: the social-security agreement, the document,
 * salary concepts, IT guarantees, the two special concept references, extra payments and, last,
 * categories. When the DTO carries new concepts or extra payments, the entity is saved first.
 * AsegurarIdsCategorias then rewrites the ids inside the category DTOs by Codigo.
 * EliminarCategorias removes, through CategoriaService, the categories whose ids the DTO no longer
 * lists. Only then are the categories merged, so the category lines can point at concepts and
 * payments that already have ids.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : Core.Application.BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        
        #region IoC

        /// <summary>
        /// Used only by EliminarCategorias to delete categories by id.
        /// </summary>
        private ICategoriaService CategoriaService { get; set; }

        #endregion


        #region métodos auxiliares
        /// <summary>
        /// Generic over the Convenio subtype, so one routine serves ConvenioMaestro and any other
        /// Convenio together with its matching DTO.
        /// </summary>
        private void FillAggregates<T, TDto>(T entity, TDto dto) where T : Convenio where TDto : ConvenioDto
        {

            // A null DTO value skips the call, so the entity keeps its current agreement and is
            // not cleared.
            if (dto.ConvenioSeguridadSocial != null)
            {
                entity.WithConvenioSeguridadSocial(dto.ConvenioSeguridadSocial.ProjectedAs<ConvenioSeguridadSocial>());
            }

            if (dto.Documento != null)
            {
                entity.WithDocumento(dto.Documento.ProjectedAs<Core.Domain.Entities.File>());
            }


            // A null or empty list skips the merge, leaving the entity's concepts as they are. The
            // arguments are the target collection, the DTOs, a factory for new items, the add
            // method and the per-item fill method.
            if (dto.ConceptosSalariales != null && dto.ConceptosSalariales.Count > 0)
            {
                EntitiesFromDtos<ConceptoSalarialConvenio, ConceptoSalarialConvenioDto, Convenio>(entity.ConceptosSalariales, dto.ConceptosSalariales, ConceptoSalarialFactory.CreateConceptoSalarialConvenio, entity.AddConceptoSalarial, FillConceptoSalarial);
            }

            

            if (dto.ConceptoAportacionesMutualidadesPrevisionSocial != null)
            {
                // This runs after the concept merge above, so the Id lookup sees concepts just
                // added. With no Id match, FirstOrDefault returns null and the reference is
                // cleared.
                entity.WithConceptoAportacionesMutualidadesPrevisionSocial(entity.ConceptosSalariales.FirstOrDefault(x => x.Id == dto.ConceptoAportacionesMutualidadesPrevisionSocial.Id));
            }
            else if (entity.ConceptoAportacionesMutualidadesPrevisionSocial != null)
            {
                // A null DTO reference clears the entity's reference, unlike the null checks at
                // the top, which keep the old value.
                entity.WithConceptoAportacionesMutualidadesPrevisionSocial(null);
            }

            // Same pattern as the contributions reference: resolve by Id among the merged
            // concepts, or clear when the DTO has none.
            if (dto.ConceptoDetraccionesDerechosPasivosMutualidades != null)
            {
                entity.WithConceptoDetraccionesDerechosPasivosMutualidades(entity.ConceptosSalariales.FirstOrDefault(x => x.Id == dto.ConceptoDetraccionesDerechosPasivosMutualidades.Id));
            }
            else if (entity.ConceptoDetraccionesDerechosPasivosMutualidades != null)
            {
                entity.WithConceptoDetraccionesDerechosPasivosMutualidades(null);
            }


            // Like the concepts, guarantees are merged only when the DTO list is non-empty.
            if (dto.GarantiasIt != null && dto.GarantiasIt.Count > 0)
            {
                EntitiesFromDtos<GarantiaIT, GarantiaItDto, Convenio>(entity.GarantiasIt, dto.GarantiasIt, ConvenioFactory.CreateGarantiaIt, entity.AddGarantiaIt, FillLineaGarantiaIt);
            }


            // Unlike concepts and guarantees, extra payments are merged with no null or empty
            // check. The lambda gives the factory the ConceptosPagasGarantias found by the code
            // specification.
            EntitiesFromDtos<PagaExtra, PagaExtraDto, Convenio>(entity.PagasExtra, dto.PagasExtra, () => ConvenioFactory.CreatePagaExtra(RepositoryFactory.GetSingleMatching<ConceptosPagasGarantias>(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2))), entity.AddPagaExtra, FillPagasTarifasDiarias);


            // New concepts and extra pays are stored first (a new agreement with them too), so that
            // the category lines that name them find them by their ids.
            if (dto.ConceptosSalariales.Any(x => x.IsNew) || dto.PagasExtra.Any(x => x.IsNew))
            {
                // A ConvenioMaestro is saved through InternalSaveOrUpdate with true. Any other
                // Convenio subtype goes straight to the repository.
                if (entity is ConvenioMaestro maestro) InternalSaveOrUpdate(maestro, true); else RepositoryFactory.SaveOrUpdate(entity);
                // Runs after the save, so concepts and payments that were new now carry ids that
                // can be copied by Codigo into the category DTOs.
                AsegurarIdsCategorias<T, TDto>(entity, dto);
            }
            // Deletion happens before the merge, so the merge works only with the categories the
            // DTO still lists.
            EliminarCategorias<T, TDto>(entity, dto);
            EntitiesFromDtos<Categoria, CategoriaDto, Convenio>(entity.Categorias, dto.Categorias, CategoriaFactory.CreateCategoria, entity.AddCategoria, FillCategoria);
        }

        /// <summary>
        /// Rewrites ids inside the category DTOs by matching Codigo against the entity's
        /// concepts and extra payments. The first match wins. With no match, or with a null
        /// reference, the DTO id is left as it was.
        /// </summary>
        private void AsegurarIdsCategorias<T, TDto>(T entity, TDto dto) where T : Convenio where TDto : ConvenioDto
        {
            foreach (var categoriaDto in dto.Categorias)
            {
                foreach (var conceptoCategoriaDto in categoriaDto.ConceptosSalariales)
                {
                    if (conceptoCategoriaDto.ConceptoSalarial != null)
                    {
                        // The static Equals also matches when both codes are null. The first
                        // concept with an equal Codigo wins.
                        var conceptoEntity =
                            entity.ConceptosSalariales.Where(
                                x => Equals(x.Codigo, conceptoCategoriaDto.ConceptoSalarial.Codigo)).FirstOrDefault();
                        if (conceptoEntity != null)
                        {
                            conceptoCategoriaDto.ConceptoSalarial.Id = conceptoEntity.Id;
                        }
                    }
                }

                foreach (var pagaCategoriaDto in categoriaDto.PagasExtra)
                {
                    if (pagaCategoriaDto.PagaExtra != null)
                    {
                        var pagaEntity =
                            entity.PagasExtra.Where(
                                x => Equals(x.Codigo, pagaCategoriaDto.PagaExtra.Codigo)).FirstOrDefault();
                        if (pagaEntity != null)
                        {
                            pagaCategoriaDto.PagaExtra.Id = pagaEntity.Id;
                        }
                    }
                }

                // Both DatosAntiguedad and its Lineas are checked for null. Each included concept
                // DTO carries its own Codigo and Id, with no nested reference.
                if (categoriaDto.DatosAntiguedad != null && categoriaDto.DatosAntiguedad.Lineas != null)
                {
                    foreach (var lineaAntiguedad in categoriaDto.DatosAntiguedad.Lineas)
                    {
                        if (lineaAntiguedad.ConceptosIncluidos != null)
                        {
                            foreach (var conceptoCategoriaDto in lineaAntiguedad.ConceptosIncluidos)
                            {
                                if (conceptoCategoriaDto != null)
                                {
                                    var conceptoEntity =
                                        entity.ConceptosSalariales.Where(
                                            x => Equals(x.Codigo, conceptoCategoriaDto.Codigo)).FirstOrDefault();
                                    if (conceptoEntity != null)
                                    {
                                        conceptoCategoriaDto.Id = conceptoEntity.Id;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }



        private void EliminarCategorias<T, TDto>(T entity, TDto dto) where T : Convenio where TDto : ConvenioDto
        {
            // Ids are copied into a list first, so the loop does not enumerate entity.Categorias
            // while categories are deleted.
            IList<int> aBorrar = entity.Categorias.Select(b => b.Id).ToList();
            foreach (var categoria in aBorrar)
            {
                // Example: entity ids {3, 5} against DTO ids {3} deletes only category 5. The DTO
                // id list is rebuilt on each pass.
                if (!dto.Categorias.Select(x => x.Id).Contains(categoria))
                {
                    var cat = entity.Categorias.Where(x => x.Id == categoria).FirstOrDefault();
                    if (cat != null)
                    {
                        // Deletion is done by id through CategoriaService, not by removing the
                        // category from entity.Categorias here.
                        CategoriaService.Delete(cat.Id);
                    }
                }
            }
        }


        #endregion

    }
}
