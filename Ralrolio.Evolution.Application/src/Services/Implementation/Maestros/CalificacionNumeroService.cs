/*
 * Handles CalificacionNumero records through the BaseService contract. New records come from
 * CalificacionNumeroFactory and existing ones are loaded by Id. DtoEntityPropertyReplicator then
 * copies the DTO values onto either. EntityFromDto copies properties only and resolves no related
 * records. Clone and NewDto project an unsaved entity back to a DTO through TypeAdapter.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Maestros;

namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    public class CalificacionNumeroService : BaseService<CalificacionNumero, CalificacionNumeroDto>, ICalificacionNumeroService
    {
        public CalificacionNumeroService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// Copies the stored rating's values onto a new factory entity and returns it as a DTO
        /// without saving; the values are copied as a new record (isNew), so the copy does not keep
        /// the source's Id.
        /// </summary>
        public override CalificacionNumeroDto Clone(int entityId)
        {
            var productoCalificacionNumero = RepositoryFactory.GetById<CalificacionNumero>(entityId);
            var clonedCalificacionNumero = CalificacionNumeroFactory.CreateCalificacionNumero();
            clonedCalificacionNumero = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<CalificacionNumero, CalificacionNumero>(clonedCalificacionNumero, productoCalificacionNumero, isNew: true);

            return clonedCalificacionNumero.ProjectedAs<CalificacionNumeroDto>(TypeAdapter);
        }

        public override CalificacionNumero EntityFromDto(CalificacionNumeroDto dto)
        {
            CalificacionNumero entity;
            // IsNew decides the starting point: a blank factory entity for new DTOs, or the stored
            // record for existing ones, which the copy below then updates in place.
            if (dto.IsNew)
            {
                entity = CalificacionNumeroFactory.CreateCalificacionNumero();
            }
            else
            {
                entity = RepositoryFactory.GetById<CalificacionNumero>(dto.Id);
            }
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<CalificacionNumero, CalificacionNumeroDto>(entity, dto);
            return entity;
        }

        public override CalificacionNumeroDto NewDto()
        {
            // The blank entity is only projected, never saved, so the caller gets a DTO holding
            // the factory's default values.
            var entity = CalificacionNumeroFactory.CreateCalificacionNumero();
            return entity.ProjectedAs<CalificacionNumeroDto>(TypeAdapter);
        }

        protected override bool Validate(CalificacionNumero entity)
        {
            // No rules are checked, so every entity passes validation.
            return true;
        }
    }
}
