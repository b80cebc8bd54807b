/*
 * Supplies the Moneda-specific steps that the generic BaseService needs. It builds entities and
 * DTOs through MonedaFactory, maps DTOs onto new or stored entities, and persists copies of
 * existing currencies. Validation is delegated to the entity itself. Results are projected to
 * MonedaDto through the base class's TypeAdapter.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Specifications;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    public class MonedaService :
        BaseService<Moneda, MonedaDto>,
        IMonedaService
    {
        public MonedaService(IRepositoryFactory repositoryFactory, 
            ITypeAdapter typeAdapter, 
            Ralrolio.Core.Application.Authorization.Interfaces.IAuthorizationManager authorizationManager, 
            IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// The loaded currency is only a source of values. Its values are copied onto a new factory
        /// instance with the third argument set to true, and that instance is saved with
        /// SaveOrUpdate before being projected.
        /// </summary>
        public override MonedaDto Clone(int entityId)
        {
            var retrievedEntity = this.RepositoryFactory.GetById<Moneda>(entityId);
            Moneda moneda = MonedaFactory.CreateMoneda();
            moneda = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Moneda, Moneda>(moneda, retrievedEntity, true);
            this.RepositoryFactory.SaveOrUpdate(moneda);
            return moneda.ProjectedAs<MonedaDto>(this.TypeAdapter);
        }

        public override Moneda EntityFromDto(MonedaDto dto)
        {
            Moneda moneda;

            // The IsNew flag picks the target entity: a factory instance for a new DTO, or the
            // persisted Moneda with dto.Id for an existing one.
            if (dto.IsNew)
            {
                moneda = MonedaFactory.CreateMoneda();
            }
            else
            {
                moneda = this.RepositoryFactory.GetById<Moneda>(dto.Id);
            }

            // The replicator's return value replaces the local reference, so the method returns
            // whatever instance the replicator hands back.
            moneda = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Moneda, MonedaDto>(moneda, dto);

            return moneda;
        }

        public override MonedaDto NewDto()
        {
            return (MonedaFactory.CreateMoneda()).ProjectedAs<MonedaDto>(this.TypeAdapter);
        }

        protected override bool Validate(Moneda entity)
        {
            // The result of entity.Validate() is read directly, with no null check before IsValid.
            var validation = entity.Validate();
            return validation.IsValid;
        }
    }
}
