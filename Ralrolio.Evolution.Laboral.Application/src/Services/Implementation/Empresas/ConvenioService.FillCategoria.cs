/*
 * Maps a CategoriaDto onto a Categoria entity of a convenio, including its extra pay entries, its
 * salary concepts and their associated concepts, and its seniority data with its lines. Each child
 * collection follows the same pattern. Ids on the entity that are missing from the DTO are deleted
 * through RepositoryFactory. Then EntitiesFromDtos is given a factory, an add method and one of
 * the Fill methods here to bring the rest in line with the DTO. Salary concepts get extra steps
 * because other concepts can link to them, so those links are cut and saved before a concept is
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        private void FillCategoria(Categoria categoriaEntity, CategoriaDto dto)
        {
            categoriaEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(categoriaEntity, dto);
            // The property name string tells CopyReference which reference to copy, and the result
            // is set through the entity's With methods.
            categoriaEntity.WithContrato(CopyReference<Categoria, CategoriaDto, Contrato>(categoriaEntity, dto, "Contrato"));
            categoriaEntity.WithPuestoTrabajo(CopyReference<Categoria, CategoriaDto, PuestoTrabajo>(categoriaEntity, dto, "PuestoTrabajo"));

            // The ids are snapshotted into a list so the loop works over a fixed set. For example,
            // if the entity holds extra pays 4 and 7 and the DTO holds 7 plus a new entry, only 4
            // is deleted.
            IList<int> pagasExtra = categoriaEntity.PagasExtra.Select(x => x.Id).ToList();
            foreach (var id in pagasExtra)
            {
                if (!dto.PagasExtra.Select(x => x.Id).Contains(id))
                {
                    RepositoryFactory.Delete<PagaExtraCategoria>(id);
                }
            }

            // Runs after the deletions above, with CreatePagaExtraCategoria, AddPagaExtra and
            // FillPagaExtraCategoria as the create, add and fill steps for the DTO's entries.
            EntitiesFromDtos(categoriaEntity.PagasExtra, dto.PagasExtra, CategoriaFactory.CreatePagaExtraCategoria,
                categoriaEntity.AddPagaExtra, FillPagaExtraCategoria);

            IList<int> conceptosIds = categoriaEntity.ConceptosSalariales.Select(x => x.Id).ToList();
            foreach (var id in conceptosIds)
            {
                if (!dto.ConceptosSalariales.Select(x => x.Id).Contains(id))
                {
                    // A concept dropped from the DTO is unlinked in both directions before its row
                    // is deleted. Its own associated list is cleared and saved. Then
                    // EliminarConceptoDeLosAsociado removes it from every other concept of the
                    // category that lists it, and only after that is Delete called.
                    ConceptoSalarialCategoria conceptoSalarialCategoriaEntity = categoriaEntity.ConceptosSalariales.Where(x => x.Id == id).FirstOrDefault();
                    if (conceptoSalarialCategoriaEntity != null)
                    {
                        if (conceptoSalarialCategoriaEntity.ConceptosAsociados != null)
                        {
                            conceptoSalarialCategoriaEntity.ConceptosAsociados.Clear();
                        }
                        RepositoryFactory.SaveOrUpdate<ConceptoSalarialCategoria>(conceptoSalarialCategoriaEntity);
                        EliminarConceptoDeLosAsociado(categoriaEntity.ConceptosSalariales,conceptoSalarialCategoriaEntity);
                        RepositoryFactory.Delete<ConceptoSalarialCategoria>(id);
                    }
                }
                else
                {
                    var conceptoSalarialCategoriaEntity = categoriaEntity.ConceptosSalariales.Where(x => x.Id == id).FirstOrDefault();
                    // This lookup finds an item, because this branch is reached only when the DTO
                    // contains this id.
                    var conceptoSalarialCategoriaDto = dto.ConceptosSalariales.Where(x => x.Id == id).FirstOrDefault();
                    if (conceptoSalarialCategoriaEntity != null && conceptoSalarialCategoriaEntity.ConceptosAsociados!= null && conceptoSalarialCategoriaEntity.ConceptosAsociados.Count>0)
                    {
                        
                        // For a kept concept, associated concepts that the DTO no longer lists are
                        // removed from the in-memory collection. Nothing is added in this loop.
                        IList<int> conceptosAsociadosIds = conceptoSalarialCategoriaEntity.ConceptosAsociados.Select(x=> x.Id).ToList();
                        foreach (var idAsociado in conceptosAsociadosIds)
                        {
                            if (!conceptoSalarialCategoriaDto.ConceptosAsociados.Select(x => x.Id).Contains(idAsociado))
                            {
                                var conceptoAsociado = conceptoSalarialCategoriaEntity.ConceptosAsociados.FirstOrDefault(x => x.Id == idAsociado);
                                if (conceptoAsociado != null)
                                    conceptoSalarialCategoriaEntity.ConceptosAsociados.Remove(conceptoAsociado);
                            }
                        }
                    }
                }
            }

            // DTO entries flagged IsNew get a fresh entity from the factory, their values and
            // their ConceptoSalarial reference, and are appended to the category. Existing entries
            // are reloaded by id and updated in place, and an id the repository does not return is
            // skipped without error.
            foreach (var entity in dto.ConceptosSalariales)
            {
                if (entity.IsNew)
                {
                    ConceptoSalarialCategoria conceptoSalarialCategoriaEntity = null;
                    conceptoSalarialCategoriaEntity = CategoriaFactory.CreateConceptoSalarialCategoria();
                    conceptoSalarialCategoriaEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(conceptoSalarialCategoriaEntity, entity);
                    conceptoSalarialCategoriaEntity.ConceptoSalarial = CopyReference<ConceptoSalarialCategoria, ConceptoSalarialCategoriaDto, ConceptoSalarial>(conceptoSalarialCategoriaEntity, entity,
                                                                                 "ConceptoSalarial");

                    categoriaEntity.ConceptosSalariales.Add(conceptoSalarialCategoriaEntity);
                }
                else
                {
                    ConceptoSalarialCategoria pagaExtraCategoriaEntity = RepositoryFactory.GetById<ConceptoSalarialCategoria>(entity.Id);

                    if (pagaExtraCategoriaEntity != null)
                    {

                        pagaExtraCategoriaEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(pagaExtraCategoriaEntity, entity);
                        pagaExtraCategoriaEntity.ConceptoSalarial = CopyReference<ConceptoSalarialCategoria, ConceptoSalarialCategoriaDto, ConceptoSalarial>(pagaExtraCategoriaEntity, entity,
                                                                                       "ConceptoSalarial");

                    }

                }

            }

            
            // Called after every concept from the DTO is present on the entity, and given both the
            // DTO and the entity.
            CategoriaService.FillConceptoSalarialCategoriaAsociado(dto, categoriaEntity);

            // A category without seniority data gets a new one from the factory. If the DTO also
            // lacks it, the DTO gets a projection of the entity's data, so FillDatosAntiguedad
            // copies the entity's own values back instead of receiving null.
            if (categoriaEntity.DatosAntiguedad == null)
                categoriaEntity.WithDatosAntiguedad(CategoriaFactory.CreateDatosAntiguedad());

            if (dto.DatosAntiguedad == null)
                dto.DatosAntiguedad = categoriaEntity.DatosAntiguedad.ProjectedAs<DatosAntiguedadDto>();

            FillDatosAntiguedad(categoriaEntity.DatosAntiguedad, dto.DatosAntiguedad);

        }
        /// <summary>
        /// Walks the category's concepts. In each one whose ConceptosAsociados holds an item with
        /// the removed concept's Id, it removes that item and saves the concept. Concepts without
        /// that link are not saved, and a null list does nothing. Matching is by Id, so the removed
        /// concept must still carry its persisted Id when this runs.
        /// </summary>
        private void EliminarConceptoDeLosAsociado(IList<ConceptoSalarialCategoria> conceptos,ConceptoSalarialCategoria conceptoSalarialCategoriaEntity)
        {
            if (conceptos != null)
            {
                foreach (var entity in conceptos)
                {
                    var actualizoAlmanceno = false;
                    if (entity.ConceptosAsociados != null && entity.ConceptosAsociados.Any(x=> x.Id==conceptoSalarialCategoriaEntity.Id))
                    {
                        var conceptoAsociado = entity.ConceptosAsociados.FirstOrDefault(x => x.Id == conceptoSalarialCategoriaEntity.Id);
                        entity.ConceptosAsociados.Remove(conceptoAsociado);
                        actualizoAlmanceno = true;
                    }

                    if (actualizoAlmanceno)
                        RepositoryFactory.SaveOrUpdate<ConceptoSalarialCategoria>(entity);
                }
            }
        }

        /// <summary>
        /// Fills one concept and merges its associated concepts through EntitiesFromDtos, using
        /// FillConceptoAsociado for each of them.
        /// </summary>
        private void FillConceptoSalarialCategorias(ConceptoSalarialCategoria entity, ConceptoSalarialCategoriaDto dto)
        {
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);
            entity.ConceptoSalarial = CopyReference<ConceptoSalarialCategoria, ConceptoSalarialCategoriaDto, ConceptoSalarial>(entity, dto, "ConceptoSalarial");

            EntitiesFromDtos(entity.ConceptosAsociados, dto.ConceptosAsociados,
                CategoriaFactory.CreateConceptoSalarialCategoria, entity.AddConceptoAsociado, FillConceptoAsociado);
        }

        /// <summary>
        /// Copies only the values and the ConceptoSalarial reference. It does not descend into the
        /// associated concept's own associations, so the merge from FillConceptoSalarialCategorias
        /// stops one level deep.
        /// </summary>
        private void FillConceptoAsociado(ConceptoSalarialCategoria entity, ConceptoSalarialCategoriaDto dto)
        {
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);
            entity.ConceptoSalarial = CopyReference<ConceptoSalarialCategoria, ConceptoSalarialCategoriaDto, ConceptoSalarial>(entity, dto, "ConceptoSalarial");
           
        }

        /// <summary>
        /// Copies an extra pay entry's values and its PagaExtra reference. FillCategoria uses it as
        /// the fill step of its extra pay merge.
        /// </summary>
        private void FillPagaExtraCategoria(PagaExtraCategoria entity, PagaExtraCategoriaDto dto)
        {
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);
            entity.PagaExtra = CopyReference<PagaExtraCategoria, PagaExtraCategoriaDto, PagaExtra>(entity, dto, "PagaExtra");
        }


        /// <summary>
        /// Applies the same delete-then-merge pattern to seniority lines. Lines whose id is missing
        /// from dto.Lineas are deleted, then EntitiesFromDtos handles the DTO's lines with
        /// CreateLineaAntiguedadCategoria, AddLineaAntiguedad and FillLineaAntiguedad.
        /// </summary>
        private void FillDatosAntiguedad(DatosAntiguedad antiguedadEntity, DatosAntiguedadDto dto)
        {
            // Unlike the other Fill methods, this one does not assign the replicator's return
            // value back to a variable.
            DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(antiguedadEntity, dto);

            IList<int> lineas = antiguedadEntity.Lineas.Select(x => x.Id).ToList();
            foreach (int linea in lineas)
            {
                if (!dto.Lineas.Select(x => x.Id).Contains(linea))
                {
                    RepositoryFactory.Delete<LineaAntiguedadCategoria>(linea);
                }
            }

            EntitiesFromDtos(antiguedadEntity.Lineas, dto.Lineas, CategoriaFactory.CreateLineaAntiguedadCategoria,
                antiguedadEntity.AddLineaAntiguedad, FillLineaAntiguedad);
        }

       
    }
}
