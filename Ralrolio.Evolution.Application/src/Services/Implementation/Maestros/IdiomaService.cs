/*
 * Supplies the Idioma-specific steps that the generic BaseService needs. It creates fresh entities
 * and DTOs through IdiomaFactory, turns a DTO into a new or stored entity, saves a copy of an
 * existing record, and checks entities with IdiomaValidator. Each conversion from entity to DTO
 * goes through the TypeAdapter held by the base class.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Validation;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    public class IdiomaService :
        BaseService<Idioma, IdiomaDto>,
        IIdiomaService
    {
        public IdiomaService(IRepositoryFactory repositoryFactory, 
            ITypeAdapter typeAdapter, 
            Ralrolio.Core.Application.Authorization.Interfaces.IAuthorizationManager authorizationManager, 
            IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// The copy is built on a factory-fresh Idioma instead of the loaded entity, with true as
        /// the replicator's third argument. It is saved before projection, so the caller gets back
        /// a persisted record.
        /// </summary>
        public override IdiomaDto Clone(int entityId)
        {
            var retrievedEntity = this.RepositoryFactory.GetById<Idioma>(entityId);
            Idioma idioma = IdiomaFactory.CreateIdioma();
            idioma = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Idioma, Idioma>(idioma, retrievedEntity, true);
            this.RepositoryFactory.SaveOrUpdate(idioma);
            return idioma.ProjectedAs<IdiomaDto>(this.TypeAdapter);
        }

        public override Idioma EntityFromDto(IdiomaDto dto)
        {
            Idioma idioma;

            // A new DTO starts from a factory entity. Otherwise the stored row with dto.Id is
            // loaded, so the DTO values overwrite it.
            if (dto.IsNew)
            {
                idioma = IdiomaFactory.CreateIdioma();
            }
            else
            {
                idioma = this.RepositoryFactory.GetById<Idioma>(dto.Id);
            }

            idioma = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Idioma, IdiomaDto>(idioma, dto);

            return idioma;
        }

        public override IdiomaDto NewDto()
        {
            return (IdiomaFactory.CreateIdioma()).ProjectedAs<IdiomaDto>(this.TypeAdapter);
        }
        protected override bool Validate(Idioma entity)
        {
            var Validator = new IdiomaValidator();
            var validation = Validator.Validate(entity);
            // A null validation result counts as invalid.
            return validation != null && validation.IsValid;
        }
    }
}
