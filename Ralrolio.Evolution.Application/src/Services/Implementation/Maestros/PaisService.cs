/*
 * CRUD service for countries over the generic BaseService, where entities are built by PaisFactory
 * or loaded by id. DtoEntityPropertyReplicator moves property values between DTOs and entities in
 * both directions, and DTOs come out through TypeAdapter projection.
 */
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using System.Runtime.Remoting.Contexts;

using Ralrolio.Core.Application;

namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    public class PaisService :
        BaseService<Pais, PaisDto>,
        IPaisService
    {
        public PaisService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
                              IAuthorizationManager authorizationManager,
                              IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// Unlike the other clones in these services, the copy is persisted with SaveOrUpdate
        /// before it is projected, so the returned DTO describes a country that is already stored.
        /// </summary>
        public override PaisDto Clone(int entityId)
        {
            Pais entity = RepositoryFactory.GetById<Pais>(entityId);
            Pais pais = PaisFactory.CreatePais();
            pais = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(pais, entity, isNew: true);
            RepositoryFactory.SaveOrUpdate(pais);

            return pais.ProjectedAs<PaisDto>(TypeAdapter);
        }

        public override Pais EntityFromDto(PaisDto dto)
        {
            Pais entity;
            if (dto.IsNew)
            {
                entity = PaisFactory.CreatePais();
            }
            else
            {
                entity = RepositoryFactory.GetById<Pais>(dto.Id);
            }
            // Every property the replicator copies from the DTO overwrites the entity, whether it
            // is new or loaded by id.
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);

            return entity;
        }
        public override PaisDto NewDto()
        {
            return PaisFactory.CreatePais().ProjectedAs<PaisDto>(TypeAdapter);
        }

        /// <summary>
        /// Only IsValid from the entity's own validation reaches the base service, not the
        /// individual errors.
        /// </summary>
        protected override bool Validate(Pais entity)
        {
            return entity.Validate().IsValid;
        }
    }

}
