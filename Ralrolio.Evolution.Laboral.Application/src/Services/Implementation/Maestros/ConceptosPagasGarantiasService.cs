/*
 * Application service for the ConceptosPagasGarantias master table. It maps entities to DTOs and
 * back on top of BaseService, which supplies the repository, type adapter, authorization and
 * duplicate checking. On reads, entities are projected to DTOs, and GetAll then links each child
 * concept DTO back to the DTO that contains it. On writes, EntityFromDto loads or creates the
 * entity, syncs its child concepts, resolves each child's salary concept by code among master
 * salary concepts, and then copies the scalar values. Access is gated by two permission names
 * taken from PermisosMaestros.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Entities.Authorization;
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class ConceptosPagasGarantiasService : BaseService<ConceptosPagasGarantias, ConceptosPagasGarantiasDto>, IConceptosPagasGarantiasService
    {
        public ConceptosPagasGarantiasService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker) : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        protected override IList<ConceptosPagasGarantiasDto> GetAll(IList<System.Linq.Expressions.Expression<Func<ConceptosPagasGarantias, object>>> relatedProperties)
        {
            // When related properties are given they become the include list for the repository
            // query; a null list is passed on as null includes.
            System.Linq.Expressions.Expression<Func<ConceptosPagasGarantias, object>>[] includes = null;
            if (relatedProperties != null)
                includes = relatedProperties.ToArray();

            var conceptosPagasGarantias = RepositoryFactory.GetAll<ConceptosPagasGarantias>(includes).ToList().ProjectedAsCollection<ConceptosPagasGarantias, ConceptosPagasGarantiasDto>(this.TypeAdapter);

            // Each child concept DTO gets Parent set to the DTO that holds it, so code that has
            // only a child can reach its container.
            foreach (var concepto in conceptosPagasGarantias)
            {
                foreach (var conceptoPagasGarantiasDto in concepto.Conceptos)
                {
                    conceptoPagasGarantiasDto.Parent = concepto;
                }
            }


            return conceptosPagasGarantias;
        }

        public override ConceptosPagasGarantiasDto Clone(int entityId)
        {
            // The copy starts from a fresh factory entity and the stored entity's values are
            // copied onto it, so the result is a distinct object from the stored one.
            var baseEntity = RepositoryFactory.GetById<ConceptosPagasGarantias>(entityId);

            var clonedEntity = ConceptosPagasGarantiasFactory.CreateConceptosPagasGarantias(null);
            clonedEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<ConceptosPagasGarantias, ConceptosPagasGarantias>(clonedEntity, baseEntity, true);

            return clonedEntity.ProjectedAs<ConceptosPagasGarantiasDto>(TypeAdapter);
        }

        public override ConceptosPagasGarantias EntityFromDto(ConceptosPagasGarantiasDto dto)
        {
            ConceptosPagasGarantias entity;

            // New DTOs get a factory-made entity; otherwise the stored entity is reloaded by Id so
            // the changes are applied to it.
            if (dto.IsNew)
            {
                entity = ConceptosPagasGarantiasFactory.CreateConceptosPagasGarantias(null);
            }
            else
            {
                entity = RepositoryFactory.GetById<ConceptosPagasGarantias>(dto.Id);
            }

            // Child concepts are synced before the scalar values are copied, and
            // FillConceptoSalarial is passed in both callback positions of EntitiesFromDtos.
            EntitiesFromDtos(entity.Conceptos, dto.Conceptos, ConceptosPagasGarantiasFactory.CreateConceptoPagasGarantias, entity.AddConcepto, FillConceptoSalarial, false, FillConceptoSalarial);

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<ConceptosPagasGarantias, ConceptosPagasGarantiasDto>(entity, dto);

            return entity;
        }

        /// <summary>
        /// Resolves the child's salary concept by Codigo among master records (EsMaestro) instead
        /// of using the DTO's object. A null DTO reference clears the link, and a code with no
        /// master match also ends up null because FirstOrDefault returns null.
        /// </summary>
        private void FillConceptoSalarial(ConceptoPagasGarantias concepto, ConceptoPagasGarantiasDto conceptoDto)
        {
            if (conceptoDto.ConceptoSalarial == null)
            {
                concepto.AssignConceptoSalarial((ConceptoSalarial) null);
            }
            else
            {
                var conceptoSalarial = RepositoryFactory.GetAll<ConceptoSalarial>().Where(c => c.Codigo == conceptoDto.ConceptoSalarial.Codigo && c.EsMaestro).FirstOrDefault();

                concepto.AssignConceptoSalarial(conceptoSalarial);
            }
        }

        public override ConceptosPagasGarantiasDto NewDto()
        {
            return ConceptosPagasGarantiasFactory.CreateConceptosPagasGarantias(null).ProjectedAs<ConceptosPagasGarantiasDto>(TypeAdapter);
        }

        protected override bool Validate(ConceptosPagasGarantias entity)
        {
            var result = entity.Validate();
            // A null validation result counts as invalid.
            return result != null && result.IsValid;
        }

        /// <summary>
        /// Builds lightweight DTOs for master salary concepts, filling in only Id, Codigo and
        /// DescripcionReducida.
        /// </summary>
        public IList<ConceptoSalarialDto> GetConceptosSalariales()
        {
            var conceptoSalariales = RepositoryFactory.GetAll<ConceptoSalarial>().Where(x => x.EsMaestro).Select(x => new { x.Id , x.Codigo, x.DescripcionReducida }).ToList();

            var conceptosList = new List<ConceptoSalarialDto>();
            foreach (var conceptoSalarial in conceptoSalariales)
            {
                conceptosList.Add(new ConceptoSalarialDto(){Id = conceptoSalarial.Id, Codigo = conceptoSalarial.Codigo, DescripcionReducida = conceptoSalarial.DescripcionReducida});
            }

            return conceptosList;
        }

        /// <summary>
        /// Projects a new factory-made child concept to a DTO; it is not added to any
        /// ConceptosPagasGarantias here.
        /// </summary>
        public ConceptoPagasGarantiasDto NewConcepto()
        {
            return ConceptosPagasGarantiasFactory.CreateConceptoPagasGarantias().ProjectedAs<ConceptoPagasGarantiasDto>(TypeAdapter);
        }

        public override void Delete(int entityId)
        {
            var entity = RepositoryFactory.GetAll<ConceptoPagasGarantias>().Where(c => c.Id == entityId).FirstOrDefault();
            base.Delete(entityId);
        }

        /// <summary>
        /// Both permission names are the string forms of PermisosMaestros values: one for
        /// maintaining the table and one for read access.
        /// </summary>
        protected override string CrudPermission
        {
            get { return PermisosMaestros.CrudConceptosPagasGarantias.ToString(); }
        }

        protected override string ReadPermission
        {
            get { return PermisosMaestros.AccesoConceptosPagasGarantias.ToString(); }
        }
    }
} 
