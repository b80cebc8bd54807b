/*
 * Handles general-regime contribution records: it builds entities from DTOs, clones stored records
 * into the current period and creates blank DTOs. Period lookups, the regime list and the filling
 * of regime and training sub-objects go to a private CotizacionService built in the constructor
 * from the same dependencies. Clone and NewDto both stamp their result with that helper's current
 * exercise and month. EntityFromDto either creates an entity from the DTO's exercise and start
 * month or loads the stored one by Id. In both cases it then copies the DTO's values and fills the
 * sub-objects.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{

    public class CotizacionRegimenGeneralService : 
        BaseService<CotizacionRegimenGeneral, CotizacionRegimenGeneralDto>,
        ICotizacionService<CotizacionRegimenGeneralDto>
    {
        /// <summary>
        /// Not injected: the constructor builds this helper with the same repository factory, type
        /// adapter, authorization manager and duplicate checker, so both services work against the
        /// same dependencies.
        /// </summary>
        private CotizacionService cotizacionService;

        public CotizacionRegimenGeneralService(
          IRepositoryFactory repositoryFactory,
          ITypeAdapter typeAdapter,
          Core.Application.Authorization.Interfaces.IAuthorizationManager authorizationManager,
          IEntityDuplicateChecker duplicateChecker)
          : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            this.cotizacionService = new CotizacionService(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker);
        }

        public override CotizacionRegimenGeneralDto Clone(int entityId)
        {
            var entity = RepositoryFactory.GetById<CotizacionRegimenGeneral>(entityId);
            CotizacionRegimenGeneral cotizacionRegimenGeneralClon = CotizacionFactory.CreateCotizacionRegimenGeneral();
            // Copies the stored entity's property values onto the fresh factory instance. The flag
            // is true here, while EntityFromDto passes false.
            cotizacionRegimenGeneralClon = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<CotizacionRegimenGeneral, CotizacionRegimenGeneral>(cotizacionRegimenGeneralClon, entity, true);
            // The clone is moved to the current exercise and start month instead of keeping the
            // source's period.
            cotizacionRegimenGeneralClon.Ejercicio = this.cotizacionService.GetEjercicioActual();
            cotizacionRegimenGeneralClon.MesInicioAplicacion = this.cotizacionService.GetMesActual();
            // Gives the clone a new training object of its own and then copies the source's values
            // into it, so it does not keep whatever reference the earlier copy carried over.
            cotizacionRegimenGeneralClon.CotizacionFormacion = CotizacionFactory.CreateCotizacionFormacion();
            cotizacionRegimenGeneralClon.CotizacionFormacion = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<CotizacionFormacion, CotizacionFormacion>(cotizacionRegimenGeneralClon.CotizacionFormacion, entity.CotizacionFormacion, true);
            return cotizacionRegimenGeneralClon.ProjectedAs<CotizacionRegimenGeneralDto>(TypeAdapter);
        }

        public override CotizacionRegimenGeneral EntityFromDto(CotizacionRegimenGeneralDto regimenGeneralDtoObject)
        {
            CotizacionRegimenGeneral cotizacionGeneralEntity;
            // New DTOs get an entity created from their exercise, start month and a new regime.
            // Existing ones are loaded by Id, and both paths then take the DTO's values.
            if (regimenGeneralDtoObject.IsNew)
            {
                cotizacionGeneralEntity = CotizacionFactory.CreateCotizacionRegimenGeneral(
                        regimenGeneralDtoObject.Ejercicio,
                        regimenGeneralDtoObject.MesInicioAplicacion,
                        RegimenFactory.CreateRegimen()
                );
            }
            else
            {
                cotizacionGeneralEntity = RepositoryFactory.GetById<CotizacionRegimenGeneral>(regimenGeneralDtoObject.Id);
            }
            cotizacionGeneralEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<CotizacionRegimenGeneral, CotizacionRegimenGeneralDto>(cotizacionGeneralEntity, regimenGeneralDtoObject, false);
            // Regime and training are filled after the general property copy, so these helper
            // calls decide the final sub-object values.
            this.cotizacionService.FillRegimen(regimenGeneralDtoObject, cotizacionGeneralEntity);
            this.cotizacionService.FillFormacion(regimenGeneralDtoObject, cotizacionGeneralEntity);
            return cotizacionGeneralEntity;
        }

        public override CotizacionRegimenGeneralDto NewDto()
        {
            return CotizacionFactory.CreateCotizacionRegimenGeneral(this.cotizacionService.GetEjercicioActual(), this.cotizacionService.GetMesActual()).ProjectedAs<CotizacionRegimenGeneralDto>(TypeAdapter);
        }

        /// <summary>
        /// Reports an invalid entity as false rather than throwing, unlike the job-position
        /// service.
        /// </summary>
        protected override bool Validate(CotizacionRegimenGeneral entity)
        {
            return entity.Validate().IsValid;
        }

        public IList<RegimenDto> GetRegimenes()
        {
            return cotizacionService.GetRegimenes();
        }

        protected override string CrudPermission
        {
            get
            {
                return "CrudPorcentajesCotizacion";
            }
        }
        protected override string ReadPermission
        {
            get
            {
                return "AccesoPorcentajesCotizacion";
            }
        }

        /// <summary>
        /// Returns the same DTO as GetById, exposed through the BaseCotizacionDto type.
        /// </summary>
        public BaseCotizacionDto GetCotizacion(int id)
        {
            return GetById(id);
        }
    }
}
