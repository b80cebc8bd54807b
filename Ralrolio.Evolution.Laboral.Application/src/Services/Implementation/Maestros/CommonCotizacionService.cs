/*
 * Maintains contribution-rate records (CommonCotizacion) and hands period lookups, regime filling
 * and training-contribution filling to a private CotizacionService. That helper is built from the
 * same four dependencies this service receives. New, cloned and DTO-built entities all take their
 * exercise year and start month from the helper's current values. GetCotizacion and GetRegimenes
 * let callers use this service through ICotizacionService.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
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
    public class CommonCotizacionService : BaseService<CommonCotizacion, CommonCotizacionDto>, ICotizacionService<CommonCotizacionDto>
    {
        private readonly CotizacionService cotizacionService;

        public CommonCotizacionService(IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            // The helper is created here rather than injected, so it shares this service's
            // repository factory, adapter, authorization manager and duplicate checker.
            cotizacionService =new CotizacionService(repositoryFactory,typeAdapter,authorizationManager,duplicateChecker);
        }

        public override CommonCotizacionDto Clone(int entityId)
        {
            CommonCotizacion toClone =
                this.RepositoryFactory.GetById<CommonCotizacion>(entityId);

            CommonCotizacion entity = CotizacionFactory.CreateCommonCotizacion();
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, toClone, true);

            // The clone is moved into the current exercise and month instead of keeping the
            // source's period.
            entity.Ejercicio = cotizacionService.GetEjercicioActual();
            entity.MesInicioAplicacion = cotizacionService.GetMesActual();

            // The training contribution is copied only when the source has a regime other than
            // EmpleadosHogar. When Regimen is null or EmpleadosHogar, CotizacionFormacion keeps
            // whatever the property copy and factory left.
            if (toClone.Regimen!=null && toClone.Regimen.Value != RegimenEnum.EmpleadosHogar)
            {
                entity.CotizacionFormacion = CotizacionFactory.CreateCotizacionFormacion();
                entity.CotizacionFormacion = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.CotizacionFormacion,toClone.CotizacionFormacion, true);
            }

            return entity.ProjectedAs<CommonCotizacionDto>(TypeAdapter);
        }

        public override CommonCotizacion EntityFromDto(CommonCotizacionDto regimenGeneralDtoObject)
        {
            CommonCotizacion entity;

            if (regimenGeneralDtoObject.IsNew)
            {
                // New entities are created with the DTO's exercise and start month, while existing
                // ones are loaded by Id.
                entity = CotizacionFactory.CreateCommonCotizacion(regimenGeneralDtoObject.Ejercicio, regimenGeneralDtoObject.MesInicioAplicacion);
            }
            else
            {
                entity = this.RepositoryFactory.GetById<CommonCotizacion>(regimenGeneralDtoObject.Id);
            }

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, regimenGeneralDtoObject);

            // After the scalar copy, the helper fills the regime and then the training
            // contribution from the same DTO.
            cotizacionService.FillRegimen(regimenGeneralDtoObject, entity);
            cotizacionService.FillFormacion(regimenGeneralDtoObject, entity);
            return entity;
        }

        public override CommonCotizacionDto NewDto()
        {
            // The blank DTO is projected from a factory entity dated to the current exercise and
            // month.
            return CotizacionFactory.CreateCommonCotizacion(cotizacionService.GetEjercicioActual(),cotizacionService.GetMesActual()).ProjectedAs<CommonCotizacionDto>(TypeAdapter);
        }

        protected override bool Validate(CommonCotizacion entity)
        {
            var result = entity.Validate();
            // Validity comes straight from the entity's own Validate result.
            return result.IsValid;
        }

        public IList<RegimenDto> GetRegimenes()
        {
            return this.cotizacionService.GetRegimenes();
        }

        protected override string CrudPermission => PermisosMaestros.CrudPorcentajesCotizacion.ToString();
        protected override string ReadPermission => PermisosMaestros.AccesoPorcentajesCotizacion.ToString();

        /// <summary>
        /// The result is typed as BaseCotizacionDto, so callers get a CommonCotizacionDto through
        /// the shared interface, or null if GetById finds nothing.
        /// </summary>
        public BaseCotizacionDto GetCotizacion(int id)
        {
            return this.GetById(id);
        }
    }
}
