/*
 * Service for street types (TipoVia), whose entities are created by PoblacionFactory. Clone and
 * NewDto return unsaved DTOs, EntityFromDto copies every DTO property onto a new or loaded entity,
 * and Validate defers to the entity's own rules.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Domain.Factories;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    public class TipoViaService :
        BaseService<TipoVia, TipoViaDto>,
        ITipoViaService
    {
        public TipoViaService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
                              IAuthorizationManager authorizationManager,
                              IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// The copy is projected to a DTO but not saved here.
        /// </summary>
        public override TipoViaDto Clone(int entityId)
        {
            TipoVia entity = RepositoryFactory.GetById<TipoVia>(entityId);
            TipoVia tipoVia = PoblacionFactory.CreateTipoVia();
            // As in the country and calendar clones, isNew keeps the copy from taking the source's
            // identity, so saving it adds a new record.
            tipoVia = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(tipoVia, entity, isNew: true);

            return tipoVia.ProjectedAs<TipoViaDto>(TypeAdapter);
        }

        public override TipoVia EntityFromDto(TipoViaDto dto)
        {
            TipoVia entity;
            if (dto.IsNew)
            {
                entity = PoblacionFactory.CreateTipoVia();
            }
            else
            {
                // A stored street type is loaded by id and then fully overwritten from the DTO by
                // the replicator below.
                entity = RepositoryFactory.GetById<TipoVia>(dto.Id);                
            }
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);

            return entity;
        }
        public override TipoViaDto NewDto()
        {
            // The blank DTO comes from a freshly created, unsaved entity, so its defaults are the
            // factory's.
            TipoVia entity = PoblacionFactory.CreateTipoVia();
            return entity.ProjectedAs<TipoViaDto>(TypeAdapter);
        }

        /// <summary>
        /// The base service receives only IsValid, not the individual validation errors.
        /// </summary>
        protected override bool Validate(TipoVia entity)
        {
            return entity.Validate().IsValid;
        }
    }
}
