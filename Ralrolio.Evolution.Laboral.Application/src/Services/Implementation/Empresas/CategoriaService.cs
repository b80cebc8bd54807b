/*
 * Turns category data objects into persisted category entities, clones categories, removes a
 * category's child rows before it is deleted, and answers lookup queries for agreements,
 * contracts, rate groups and sibling categories. Saving runs EntityFromDto, which takes a fresh
 * factory entity or loads the stored one, then EntityFromDtoAux copies scalar values, resolves the
 * contract, syncs the extra payments and salary concepts, rebuilds concept associations by code
 * and converts seniority data through ContratoService. Cloning always builds into new factory
 * entities, so the source category is not modified. ContratoService is shared state, set in the
 * constructor and used by the mapping and cloning paths.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    #region

    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Application.Interfaces;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.CrossCutting;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Core.Infraestructure.Validation;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
    using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion //using

    /// <summary>
    /// The implementation of the CategoriaService class
    /// </summary>
    public class CategoriaService : BaseService<Categoria, CategoriaDto>, ICategoriaService
    {
        #region Private members

        /// <summary>
        /// Backing field for ContratoService, which converts and clones seniority data in
        /// EntityFromDtoAux, EntityFromDtoForCloning and CloneEntityFromDto.
        /// </summary>
        private IContratoService _contratoService;

        #endregion //Private members

        #region Constructors

        public CategoriaService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, IContratoService contratoService)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            ContratoService = contratoService;
        }
        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Settable after construction; if it is set to null, the mapping and cloning methods that
        /// call it throw when they reach the seniority step.
        /// </summary>
        public IContratoService ContratoService
        {
            get { return _contratoService; }
            set { _contratoService = value; }
        }
        #endregion

        #region Methods from BaseService

        public override CategoriaDto NewDto()
        {
            // Starts from a factory-built entity, so the defaults of a new category come from the
            // factory rather than from the data object type.
            return CategoriaFactory.CreateCategoria().ProjectedAs<CategoriaDto>(TypeAdapter);
        }

        public override Categoria EntityFromDto(CategoriaDto dto)
        {
            Categoria entity;

            // New data objects get a fresh factory entity; existing ones load the stored entity by
            // Id, so the changes below are applied to that instance.
            if (dto.IsNew)
            {
                entity = CategoriaFactory.CreateCategoria();
            }
            else
            {
                entity = RepositoryFactory.GetById<Categoria>(dto.Id);
            }

            entity = EntityFromDtoAux(dto, entity);
            return entity;
        }

        public override CategoriaDto Clone(int entityId)
        {
            // Loads the stored category and delegates to Clone(Categoria).
            Categoria entity = RepositoryFactory.GetById<Categoria>(entityId);

            return Clone(entity);
        }

        public CategoriaDto Clone(Categoria baseEntity)
        {
            // Scalar values are copied into a fresh entity, and the collections are rebuilt below
            // instead of being shared with the source.
            Categoria entity = CategoriaFactory.CreateCategoria();
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Categoria, Categoria>(entity, baseEntity, true);

            CloneList<PagaExtraCategoria, Categoria>(baseEntity.PagasExtra, CategoriaFactory.CreatePagaExtraCategoria, entity.AddPagaExtra, true);
            // FillConceptoAsociado runs for each cloned concept, so its associated concepts are
            // cloned as well.
            CloneList<ConceptoSalarialCategoria, Categoria>(baseEntity.ConceptosSalariales, CategoriaFactory.CreateConceptoSalarialCategoria, entity.AddConceptoSalarial, true, FillConceptoAsociado);

            // Seniority data is cloned through AntiguedadHelper here, while CloneEntityFromDto
            // uses ContratoService.CloneAntiguedad.
            AntiguedadHelper helper = new AntiguedadHelper(RepositoryFactory);
            entity.WithDatosAntiguedad(helper.CloneAntiguedad(baseEntity.DatosAntiguedad));
            return entity.ProjectedAs<CategoriaDto>(TypeAdapter);
        }

        /// <summary>
        /// Clones the associated concepts of the source concept onto the new concept.
        /// </summary>
        private void FillConceptoAsociado(ConceptoSalarialCategoria conceptoOrigen, ConceptoSalarialCategoria conceptoNuevo)
        {
            // The associated concepts are recreated through the factory and attached to the new
            // concept, so the clone does not point back at the source concept's associations.
            CloneList<ConceptoSalarialCategoria, ConceptoSalarialCategoria>(conceptoOrigen.ConceptosAsociados, CategoriaFactory.CreateConceptoSalarialCategoria, conceptoNuevo.AddConceptoAsociado, true);
        }

        public override void BeforeDelete(int entityId)
        {
            // Deletes the child rows explicitly before the category itself is removed, with
            // associations cleared first and salary concepts deleted last.
            Categoria entity = RepositoryFactory.GetById<Categoria>(entityId);

            // Ids are collected into a separate list before deleting. A null or empty collection
            // gives an empty list, and the loop is skipped.
            List<int> idsPagasExtra = entity.PagasExtra != null && entity.PagasExtra.Count > 0 ? entity.PagasExtra.Select(x => x.Id).ToList() : new List<int>();
            if (idsPagasExtra.Count > 0)
            {
                foreach (int id in idsPagasExtra)
                {
                    RepositoryFactory.Delete<PagaExtraCategoria>(id);
                }
            }

            List<int> idConceptosSalariales = entity.ConceptosSalariales != null && entity.ConceptosSalariales.Count > 0 ? entity.ConceptosSalariales.Select(x => x.Id).ToList() : new List<int>();
            if (idConceptosSalariales.Count > 0)
            {
                foreach (int id in idConceptosSalariales)
                {
                    // Each concept is found again by id in the entity's list to reach its
                    // associated concepts.
                    ConceptoSalarialCategoria conceptoSalarialCategoria = entity.ConceptosSalariales.FirstOrDefault(x => x.Id == id);
                    if (conceptoSalarialCategoria != null && conceptoSalarialCategoria.ConceptosAsociados != null && conceptoSalarialCategoria.ConceptosAsociados.Count > 0)
                    {
                        IList<int> idsConceptosAsociados = conceptoSalarialCategoria.ConceptosAsociados.Select(x => x.Id).ToList();
                        foreach (int idConceptoAsociado in idsConceptosAsociados)
                        {
                            RepositoryFactory.Delete<ConceptoSalarialCategoria>(idConceptoAsociado);
                        }
                        // The association list is emptied and saved so the parent concept no
                        // longer references the rows just deleted.
                        conceptoSalarialCategoria.ConceptosAsociados.Clear();
                        RepositoryFactory.SaveOrUpdate(conceptoSalarialCategoria);
                    }
                }
                // Salary concepts are deleted only after every association list has been cleared,
                // because a concept can appear in another concept's association list.
                foreach (int id in idConceptosSalariales)
                {
                    RepositoryFactory.Delete<ConceptoSalarialCategoria>(id);
                }
            }
        }

        #endregion //Methods from BaseService

        #region Methods

        public Categoria EntityFromDtoAux(CategoriaDto dto, Categoria entity)
        {
            // Steps run in order: scalar values, contract, extra payments, salary concepts,
            // associations between concepts, and then seniority data.
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Categoria, CategoriaDto>(entity, dto);

            if (dto.Contrato != null)
            {
                // Keeps the current contract instance when the Id is unchanged and loads it by Id
                // only when it differs. A null contract on the data object clears the reference.
                entity.WithContrato(entity.Contrato != null && dto.Contrato.Id == entity.Contrato.Id ? entity.Contrato : RepositoryFactory.GetById<Contrato>(dto.Contrato.Id));
            }
            else
                entity.WithContrato(null);

            // Deletes, updates and adds extra payments by Id, as described in
            // FillPagasExtraOfCategoria.
            FillPagasExtraOfCategoria(entity, dto);

            EntitiesFromDtos<ConceptoSalarialCategoria, ConceptoSalarialCategoriaDto, Categoria>(entity.ConceptosSalariales,
               dto.ConceptosSalariales, CategoriaFactory.CreateConceptoSalarialCategoria, entity.AddConceptoSalarial, FillConceptoSalarial, false);

            // Runs after the concept list has been synced, so associations are resolved against
            // the entity's current concepts.
            FillConceptoSalarialCategoriaAsociado(dto, entity);

            entity.WithDatosAntiguedad(ContratoService.EntityDatosAntiguedadFromDto(dto.DatosAntiguedad));
            return entity;
        }

        public void FillConceptoSalarialCategoriaAsociado(CategoriaDto dto, Categoria entity)
        {
            // Concepts are matched by ConceptoSalarial.Codigo, not by Id. Entity concepts whose
            // code no longer appears in the data object are deleted through the repository, but
            // this method does not remove them from entity.ConceptosSalariales.
            IList<int> idsConceptosToRemove = new List<int>();
            //Remove, entre las listas DTO para ver las que han sido borradas
            foreach (ConceptoSalarialCategoria concepto in entity.ConceptosSalariales)
            {
                if (!dto.ConceptosSalariales.Any(x => x.ConceptoSalarial.Codigo == concepto.ConceptoSalarial.Codigo))
                {
                    idsConceptosToRemove.Add(concepto.Id);
                }
            }

            // Ids are collected first and deleted afterwards, so the entity list is not changed
            // while it is being enumerated.
            foreach (int id in idsConceptosToRemove)
            {
                RepositoryFactory.Delete<ConceptoSalarialCategoria>(id);
            }

            //Update or insert
            foreach (ConceptoSalarialCategoriaDto conceptoSalarialCategoriaDto in dto.ConceptosSalariales)
            {
                // Every data object concept code must match an entity concept; otherwise this
                // lookup returns null and the Contains call below throws.
                ConceptoSalarialCategoria conceptoSalarialCategoria = entity.ConceptosSalariales.Where(x => x.ConceptoSalarial.Codigo == conceptoSalarialCategoriaDto.ConceptoSalarial.Codigo).FirstOrDefault();

                // Associations are only added here, never removed. If concept A lists B in the
                // data object, entity B is added to A's list once, and duplicates are skipped by
                // Contains.
                foreach (ConceptoSalarialCategoriaDto conceptoAsociado in conceptoSalarialCategoriaDto.ConceptosAsociados)
                {
                    ConceptoSalarialCategoria concepto = entity.ConceptosSalariales.Where(x => x.ConceptoSalarial.Codigo == conceptoAsociado.ConceptoSalarial.Codigo).FirstOrDefault();
                    if (!conceptoSalarialCategoria.ConceptosAsociados.Contains(concepto))
                        conceptoSalarialCategoria.ConceptosAsociados.Add(concepto);
                }
            }
        }

        public CategoriaDto CloneDto(CategoriaDto dto)
        {
            // Builds a copy from the data object without touching the stored category and returns
            // it as a data object.
            Categoria entity = CloneEntityFromDto(dto);
            return entity.ProjectedAs<CategoriaDto>(TypeAdapter);
        }

        public Categoria CloneEntityFromDto(CategoriaDto dto)
        {
            // A temporary entity is built from the data object first, and its values are then
            // copied into a second fresh entity, which is the one returned.
            Categoria entity = EntityFromDtoForCloning(dto);

            Categoria entityNueva = CategoriaFactory.CreateCategoria();
            entityNueva = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Categoria, Categoria>(entityNueva, entity, true);

            CloneList<PagaExtraCategoria, Categoria>(entity.PagasExtra, CategoriaFactory.CreatePagaExtraCategoria, entityNueva.AddPagaExtra, true);
            CloneList<ConceptoSalarialCategoria, Categoria>(entity.ConceptosSalariales, CategoriaFactory.CreateConceptoSalarialCategoria, entityNueva.AddConceptoSalarial, true);

            // Associations are copied by position: the new concept at index i takes the
            // associations of the temporary entity's concept at index i. This requires both lists
            // to have the same order and the new list to be no longer than the temporary one.
            int contador = 0;
            foreach (ConceptoSalarialCategoria concepto in entityNueva.ConceptosSalariales)
            {
                ConceptoSalarialCategoria conceptoEntity = entity.ConceptosSalariales[contador++];

                foreach (ConceptoSalarialCategoria conceptoAsociado in conceptoEntity.ConceptosAsociados)
                {
                    // Unlike Clone(Categoria), the associated concepts are added as the temporary
                    // entity's instances, not as new clones.
                    concepto.AddConceptoAsociado(conceptoAsociado);
                }
            }
            entityNueva.WithDatosAntiguedad(ContratoService.CloneAntiguedad(entity.DatosAntiguedad));

            return entityNueva;
        }

        public IList<ConvenioMaestroDto> GetConvenios()
        {
            // Returns every master agreement, projected to data objects.
            return RepositoryFactory.GetAll<ConvenioMaestro>().ProjectedAsCollection<ConvenioMaestro, ConvenioMaestroDto>(TypeAdapter);
        }

        public IList<LimiteGrupoTarifaDto> GetGruposTarifa()
        {
            // Returns only the rate group limits of the General regime.
            return GrupoTarifaFactory.Limites[RegimenEnum.General].ProjectedAsCollection<LimiteGrupoTarifa, LimiteGrupoTarifaDto>(TypeAdapter);
        }

        public IList<ContratoDto> GetContratos()
        {
            var result = new List<ContratoDto>();
            // Only the listed fields are read, ordered by Codigo, and each item is turned into a
            // data object by hand.
            var entities = RepositoryFactory.GetAll<Contrato>().Select(item => new
            {
                item.Id,
                item.Codigo,
                item.Descripcion,
                item.RealDecreto,
                item.Observaciones,
                item.Tipo,
                item.Jornada,
                item.Modalidad,
                item.Caracter,
                item.TiempCompleto,
                item.TiempoParcial,
            })
                .OrderBy(x => x.Codigo).ToList();

            foreach (var item in entities)
            {
                result.Add(new ContratoDto()
                {
                    Id = item.Id,
                    Codigo = item.Codigo,
                    Descripcion = item.Descripcion,
                    RealDecreto = item.RealDecreto,
                    Observaciones = item.Observaciones,
                    TipoStr = item.Tipo != null ? item.Tipo.ToString() : string.Empty,
                    JornadaStr = item.Jornada != null ? item.Jornada.ToString() : string.Empty,
                    ModalidadStr = item.Modalidad != null ? item.Modalidad.ToString() : string.Empty,
                    CaracterStr = item.Caracter != null ? item.Caracter.ToString() : string.Empty,
                    TiempCompleto = item.TiempCompleto,
                    TiempoParcial = item.TiempoParcial,
                });
            }

            return result;
        }

        public ConceptoSalarialCategoriaDto NewConceptoSalarial()
        {
            // Attaches a fresh ConceptoSalarial so the returned data object has a non-null
            // ConceptoSalarial, which the code-based matching in this class reads. This projection
            // does not pass TypeAdapter.
            return CategoriaFactory.CreateConceptoSalarialCategoria().WithConceptoSalarial(ConceptoSalarialFactory.CreateConceptoSalarial()).ProjectedAs<ConceptoSalarialCategoriaDto>();
        }

        public LineaAntiguedadCategoriaDto NewLineaAntiguedad()
        {
            return CategoriaFactory.CreateLineaAntiguedadCategoria().ProjectedAs<LineaAntiguedadCategoriaDto>(TypeAdapter);
        }

        public Categoria PublicEntityFromDto(ConvenioEmpresa convenio, CategoriaDto dto)
        {
            // After the normal mapping, salary concepts and their associated concepts are pointed
            // at the agreement's concepts that have the same code.
            Categoria categoriaNueva = EntityFromDto(dto);

            FillConceptoSalarialCategoria(convenio, categoriaNueva);
            return categoriaNueva;
        }

        public IList<CategoriaDto> GetCategoriasHermanasDelMismoConvenio(CategoriaDto categoriaMaestra)
        {
            // A null input gives an empty list rather than an exception.
            if (categoriaMaestra == null)
            {
                return new List<CategoriaDto>();
            }

            var idCategoria = categoriaMaestra.Id;
            // Takes the first agreement whose categories contain this Id and returns its other
            // categories. For example, if an agreement has categories 3, 5 and 8, input 5 returns
            // 3 and 8. If no agreement contains the Id, the result is empty.
            Convenio convenio = RepositoryFactory.GetAll<Convenio>().Where(c => c.Categorias.Any(x => x.Id == idCategoria)).FirstOrDefault();
            IList<Categoria> categoriasConvenio = convenio != null ? convenio.Categorias.Where(x => x.Id != idCategoria).ToList() : new List<Categoria>();
            return categoriasConvenio.ProjectedAsCollection<Categoria, CategoriaDto>(TypeAdapter);
        }

        public IEnumerable<CategoriaDto> GetCategoriasByConvenioId(int convenioId)
        {
            IEnumerable<CategoriaDto> categorias = new List<CategoriaDto>();
            // The empty list set above is always replaced here; the category list comes from the
            // agreement loaded by Id.
            categorias = RepositoryFactory.GetById<Convenio>(convenioId).Categorias.ProjectedAsCollection<Categoria, CategoriaDto>(TypeAdapter);
            return categorias;
        }
        #endregion //Methods

        #region Private Methods

        private Categoria EntityFromDtoForCloning(CategoriaDto dto)
        {
            // Always starts from a fresh factory entity, whatever IsNew says, so the stored
            // category is not loaded or modified.
            Categoria entity = CategoriaFactory.CreateCategoria();

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Categoria, CategoriaDto>(entity, dto, false);

            if (dto.Contrato != null)
            {
                entity.WithContrato(entity.Contrato != null && dto.Contrato.Id == entity.Contrato.Id ? entity.Contrato : RepositoryFactory.GetById<Contrato>(dto.Contrato.Id));
            }
            else
                entity.WithContrato(null);


            // Extra payments go through EntitiesFromDtos with FillPagaExtraFromConvenio, not
            // FillPagasExtraOfCategoria, so no repository deletes happen for them here.
            EntitiesFromDtos<PagaExtraCategoria, PagaExtraCategoriaDto, Categoria>(entity.PagasExtra, dto.PagasExtra,
                CategoriaFactory.CreatePagaExtraCategoria, entity.AddPagaExtra, FillPagaExtraFromConvenio, false);

            EntitiesFromDtos<ConceptoSalarialCategoria, ConceptoSalarialCategoriaDto, Categoria>(entity.ConceptosSalariales, dto.ConceptosSalariales,
                CategoriaFactory.CreateConceptoSalarialCategoria, entity.AddConceptoSalarial, FillConceptoSalarial, false);

            // This still deletes, through the repository, concepts whose codes are missing from
            // the data object, as in the save path.
            FillConceptoSalarialCategoriaAsociado(dto, entity);

            entity.WithDatosAntiguedad(ContratoService.EntityDatosAntiguedadFromDto(dto.DatosAntiguedad));

            return entity;
        }
        private void FillConceptosIncluidos(LineaAntiguedadCategoria entity, LineaAntiguedadCategoriaDto dto)
        {
            // Syncs the agreement salary concepts included in a seniority line from its data
            // object, creating new ones through ConceptoSalarialFactory.
            EntitiesFromDtos<ConceptoSalarialConvenio, ConceptoSalarialConvenioDto, LineaAntiguedadCategoria>(entity.ConceptosIncluidos, dto.ConceptosIncluidos,
                ConceptoSalarialFactory.CreateConceptoSalarialConvenio, entity.AddConceptoIncluido, false);
        }
        private void FillPagasExtraOfCategoria(Categoria entity, CategoriaDto dto)
        {
            // Three passes: delete entity items whose Id is not in the data object, update the
            // remaining items by Id, and add data object items with Id 0 as new items. For
            // example, entity ids 4 and 7 with data ids 7 and 0 delete 4, update 7 and create one
            // new item.
            IList<int> idsPagasExtraNuevos = dto.PagasExtra.Select(c => c.Id).ToList();
            IList<int> idsPagasExtraEliminar = entity.PagasExtra.Where(c => !idsPagasExtraNuevos.Contains(c.Id)).Select(c => c.Id).ToList();
            foreach (int id in idsPagasExtraEliminar)
            {
                PagaExtraCategoria c = entity.PagasExtra.Where(p => p.Id == id).FirstOrDefault();
                RepositoryFactory.Delete<PagaExtraCategoria>(c.Id);
                // The item is looked up again and removed from the list only if it is still there,
                // so this step works whether or not the repository delete already detached it.
                c = entity.PagasExtra.Where(p => p.Id == id).FirstOrDefault();
                if (c != null)
                    entity.PagasExtra.Remove(c);
            }

            // Taken after the deletions, so each remaining id has a matching data object item.
            IList<int> idsPagasExtraActualizar = entity.PagasExtra.Select(c => c.Id).ToList();
            foreach (int idActualizar in idsPagasExtraActualizar)
            {
                PagaExtraCategoriaDto c = dto.PagasExtra.Where(x => x.Id == idActualizar).FirstOrDefault();
                PagaExtraCategoria p = entity.PagasExtra.Where(x => x.Id == idActualizar).FirstOrDefault();
                FillPagaExtraFromConvenio(p, c);
            }

            // The filter is copied with ToList before new items are added to the entity. Id 0
            // marks an item as not yet stored.
            foreach (PagaExtraCategoriaDto c in dto.PagasExtra.Where(c => c.Id == 0).ToList())
            {
                PagaExtraCategoria pagaExtra = CategoriaFactory.CreatePagaExtraCategoria();
                FillPagaExtraFromConvenio(pagaExtra, c);
                entity.PagasExtra.Add(pagaExtra);
            }
        }

        private void FillPagaExtraFromConvenio(PagaExtraCategoria entity, PagaExtraCategoriaDto dto)
        {
            // Copies scalar values, then resolves the PagaExtra reference.
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<PagaExtraCategoria, PagaExtraCategoriaDto>(entity, dto, false);

            // An Id of zero or less means the extra payment is looked up by Codigo. If no code
            // matches, the reference becomes null. A null PagaExtra clears the reference, a
            // changed Id loads by Id, and the same Id keeps the current instance.
            if (dto.PagaExtra != null && dto.PagaExtra.Id <= 0)
            {
                PagaExtra pagaExtra = RepositoryFactory.GetAll<PagaExtra>().Where(p => p.Codigo.Equals(dto.PagaExtra.Codigo)).FirstOrDefault();
                entity.WithPagaExtra(pagaExtra, true);
            }
            else if (dto.PagaExtra == null)
                entity.WithPagaExtra(null, true);
            else if (entity.PagaExtra == null || dto.PagaExtra.Id != entity.PagaExtra.Id)
                entity.WithPagaExtra(RepositoryFactory.GetById<PagaExtra>(dto.PagaExtra.Id), true);

            // When an amount is given without a calculation key, the key defaults to Ninguno.
            if (!entity.ClaveCalculo.HasValue && entity.Importe.HasValue)
                entity.ClaveCalculo = Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra.ClaveCalculo.Ninguno;
        }
        private void FillConceptoSalarial(ConceptoSalarialCategoria entity, ConceptoSalarialCategoriaDto dto)
        {
            // An Id of zero or less looks up the concept by Codigo, and the reference is replaced
            // only when a match is found. Otherwise the concept is loaded by Id, but only when it
            // differs from the current one.
            if (dto.ConceptoSalarial != null && dto.ConceptoSalarial.Id <= 0)
            {
                ConceptoSalarial conceptoSalarial = RepositoryFactory.GetAll<ConceptoSalarial>().Where(c => c.Codigo == dto.ConceptoSalarial.Codigo).FirstOrDefault();
                if (conceptoSalarial != null)
                    entity.WithConceptoSalarial(conceptoSalarial);
            }
            else if (entity.ConceptoSalarial == null || dto.ConceptoSalarial.Id != entity.ConceptoSalarial.Id)
                entity.WithConceptoSalarial(RepositoryFactory.GetById<ConceptoSalarial>(dto.ConceptoSalarial.Id));

            // Formula is copied as a reference through CopyReference, using the property name
            // "Formula".
            entity.Formula = CopyReference<ConceptoSalarialCategoria, ConceptoSalarialCategoriaDto, Formula>(entity, dto, "Formula");
        }

        private static void FillConceptoSalarialCategoria(ConvenioEmpresa convenio, Categoria categoriaNueva)
        {
            // Null or empty inputs are skipped. Only concepts and their direct associated concepts
            // are rebound, one level deep, and codes with no agreement match keep their current
            // ConceptoSalarial.
            if (categoriaNueva != null && categoriaNueva.ConceptosSalariales != null && categoriaNueva.ConceptosSalariales.Count > 0)
            {
                foreach (ConceptoSalarialCategoria concepto in categoriaNueva.ConceptosSalariales)
                {
                    if (concepto != null && concepto.ConceptoSalarial != null)
                    {
                        ConceptoSalarialConvenio conceptoConvenio = convenio.ConceptosSalariales
                        .Where(x => x.Codigo == concepto.ConceptoSalarial.Codigo).FirstOrDefault();

                        if (conceptoConvenio != null)
                        {
                            concepto.WithConceptoSalarial(conceptoConvenio);
                        }

                        if (concepto.ConceptosAsociados != null && concepto.ConceptosAsociados.Count > 0)
                        {
                            foreach (ConceptoSalarialCategoria conceptoAsociado in concepto.ConceptosAsociados)
                            {
                                if (conceptoAsociado != null && conceptoAsociado.ConceptoSalarial != null)
                                {
                                    ConceptoSalarialConvenio conceptoAsociadoConvenio = convenio.ConceptosSalariales
                                    .Where(x => x.Codigo == conceptoAsociado.ConceptoSalarial.Codigo).FirstOrDefault();

                                    if (conceptoAsociadoConvenio != null)
                                    {
                                        conceptoAsociado.WithConceptoSalarial(conceptoAsociadoConvenio);
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
        #endregion //Private Methods
    }
}
