/*
 * Turns ApunteContable DTOs into entities and back for the base service's generic operations.
 * EntityFromDto delegates to PublicEntityFromDto. That method starts from a fresh factory entity
 * or the stored one, copies the DTO's values onto it and then reloads the cost centre and
 * sub-account references by Id. CloneEntity builds an unsaved copy field by field and reloads the
 * same two references, and Clone returns that copy as a DTO. Validation runs
 * ApunteContableValidator and treats a null result as a failure.
 */
using System.Linq.Expressions;
using System.Security.Policy;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Asientos;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Asientos;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Application.Services.Implementation.Asientos
{
    public class ApunteContableService : BaseService<ApunteContable, ApunteContableDto, ApunteContableListDto>, IApunteContableService
    {
        public ApunteContableService(
            IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker
        ) : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        { }


        public ApunteContable PublicEntityFromDto(ApunteContableDto dto)
        {
            ApunteContable entity;

            // New DTOs start from a factory entity; otherwise the persisted entity with dto.Id is
            // loaded, so the property copy below updates it in place.
            if (dto.IsNew)
                entity = ApunteContableFactory.CreateApunteContable();
            else
                entity = RepositoryFactory.GetById<ApunteContable>(dto.Id);

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);

            // The references are resolved by Id from the repository after the property copy,
            // replacing whatever the copy left in them; a null reference in the DTO clears the
            // field on the entity.
            entity.CentroDeCoste = (dto.CentroDeCoste == null)
                ? null
                : RepositoryFactory.GetById<CentroDeCoste>(dto.CentroDeCoste.Id);
            entity.Subcuenta = (dto.Subcuenta == null)
                ? null
                : RepositoryFactory.GetById<CuentaContableEmpresa>(dto.Subcuenta.Id);

            return entity;
        }


        /// <summary>
        /// The copy comes from the factory rather than from the original, so its Id is not carried
        /// over; only the fields listed below are copied.
        /// </summary>
        public ApunteContable CloneEntity(ApunteContable original)
        {
            ApunteContable copia = ApunteContableFactory.CreateApunteContable();
            copia.Auxiliar1 = original.Auxiliar1;
            copia.Auxiliar2 = original.Auxiliar2;
            copia.CentroDeCoste = original.CentroDeCoste;
            copia.Concepto = original.Concepto;
            copia.Contrapartida = original.Contrapartida;
            copia.Debe = original.Debe;
            copia.Documento = original.Documento;
            copia.Factura = original.Factura;
            copia.Haber = original.Haber;
            copia.Referencia = original.Referencia;
            copia.Subcuenta = original.Subcuenta;

            // The two references assigned above are loaded again by Id, so the copy holds
            // repository-loaded instances; a null reference stays null.
            copia.CentroDeCoste = (original.CentroDeCoste == null)
                ? null
                : RepositoryFactory.GetById<CentroDeCoste>(original.CentroDeCoste.Id);
            copia.Subcuenta = (original.Subcuenta == null)
                ? null
                : RepositoryFactory.GetById<CuentaContableEmpresa>(original.Subcuenta.Id);

            return copia;
        }


        /// <summary>
        /// Loads the stored entity, copies it through CloneEntity and returns the copy as a DTO;
        /// nothing here saves the copy.
        /// </summary>
        public override ApunteContableDto Clone(int entityId)
        {
            ApunteContable entity = RepositoryFactory.GetById<ApunteContable>(entityId);

            ApunteContable copiaEntidad = CloneEntity(entity);
            return copiaEntidad.ProjectedAs<ApunteContableDto>(TypeAdapter);
        }

        public override ApunteContable EntityFromDto(ApunteContableDto dto)
        {
            return PublicEntityFromDto(dto);
        }

        /// <summary>
        /// The blank DTO is projected from a fresh factory entity, so it carries whatever defaults
        /// the factory gives.
        /// </summary>
        public override ApunteContableDto NewDto()
        {
            ApunteContableDto dto = ApunteContableFactory.CreateApunteContable()
                .ProjectedAs<ApunteContableDto>(TypeAdapter);
            return dto;
        }

        protected override bool Validate(ApunteContable entity)
        {
            // Returns false both when the validator reports errors and when it returns no result
            // at all.
            InternalValidationResult valResult = new ApunteContableValidator().Validate(entity);

            return valResult != null && valResult.IsValid;
        }
    }
}
