/*
 * Maps CotizacionRegimenAgrario records between entity and DTO and exposes them through
 * ICotizacionService. A private CotizacionService supplies the current Ejercicio and month, the
 * regime list, and the FillRegimen and FillFormacion steps, so most shared behaviour lives there.
 * EntityFromDto creates or loads the entity, copies the DTO values, and then fills the regime and
 * CotizacionFormacion. Clone and NewDto return DTOs of unsaved factory entities stamped with the
 * current period.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Entities.Authorization;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    // ReSharper disable once InconsistentNaming
    public class CotizacionRegimenAgrarioService :
    BaseService<CotizacionRegimenAgrario, CotizacionRegimenAgrarioDto>,
    ICotizacionService<CotizacionRegimenAgrarioDto>
    {
        /// <summary>
        /// Created in the constructor rather than injected, so it shares this service's repository
        /// factory, adapter, authorization manager and duplicate checker.
        /// </summary>
        private CotizacionService cotizacionService;
        
        public CotizacionRegimenAgrarioService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
       IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker) : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            cotizacionService = new CotizacionService(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker);
        }

        public override CotizacionRegimenAgrarioDto Clone(int entityId)
        {
            var cotizacionSS = RepositoryFactory.GetById<CotizacionRegimenAgrario>(entityId);
            var cotizacionSSNEW = CotizacionFactory.CreateCotizacionRegimenAgrario();

            cotizacionSSNEW = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(cotizacionSSNEW, cotizacionSS, true);

            // The clone keeps the source's values but is re-dated: Ejercicio and
            // MesInicioAplicacion are overwritten with the current ones from CotizacionService.
            cotizacionSSNEW.Ejercicio = cotizacionService.GetEjercicioActual();

            cotizacionSSNEW.MesInicioAplicacion = cotizacionService.GetMesActual();

            // A new CotizacionFormacion is created and filled from the source's, so the clone does
            // not share the source's formation object.
            cotizacionSSNEW.CotizacionFormacion = CotizacionFactory.CreateCotizacionFormacion();
            cotizacionSSNEW.CotizacionFormacion = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(cotizacionSSNEW.CotizacionFormacion,
                cotizacionSS.CotizacionFormacion, true);

            return cotizacionSSNEW.ProjectedAs<CotizacionRegimenAgrarioDto>(TypeAdapter);
        }
        
        public override CotizacionRegimenAgrario EntityFromDto(CotizacionRegimenAgrarioDto regimenGeneralDtoObject)
        {
            CotizacionRegimenAgrario cotizacionSS;
            if (regimenGeneralDtoObject.IsNew)
            {
                // A new record takes Ejercicio and MesInicioAplicacion from the DTO and is tied to
                // RegimenEnum.Agrario; an existing record is loaded by Id.
                cotizacionSS = CotizacionFactory.CreateCotizacionRegimenAgrario(regimenGeneralDtoObject.Ejercicio, regimenGeneralDtoObject.MesInicioAplicacion, RegimenFactory.CreateRegimen(RegimenEnum.Agrario));
            }
            else
            {
                cotizacionSS = RepositoryFactory.GetById<CotizacionRegimenAgrario>(regimenGeneralDtoObject.Id);
            }

            cotizacionSS = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(cotizacionSS, regimenGeneralDtoObject);

            // These run after the value copy, so the regime and formation they set are the final
            // ones on the returned entity.
            cotizacionService.FillRegimen(regimenGeneralDtoObject, cotizacionSS);
            cotizacionService.FillFormacion(regimenGeneralDtoObject, cotizacionSS);

            return cotizacionSS;

        }
        
        protected override bool Validate(CotizacionRegimenAgrario entity)
        {
            return entity.Validate().IsValid;
        }

        public IList<RegimenDto> GetRegimenes()
        {
            return cotizacionService.GetRegimenes();
        }
       
        protected override string CrudPermission
        {
            get { return PermisosMaestros.CrudPorcentajesCotizacion.ToString(); }
        }

        protected override string ReadPermission
        {
            get { return PermisosMaestros.AccesoPorcentajesCotizacion.ToString(); }
        }

        /// <summary>
        /// Exposes GetById through the ICotizacionService contract, returning the agrarian DTO
        /// typed as BaseCotizacionDto.
        /// </summary>
        public BaseCotizacionDto GetCotizacion(int id)
        {
            return GetById(id);
        }

        public override CotizacionRegimenAgrarioDto NewDto()
        {
            // Unlike the new-record path in EntityFromDto, no regime is passed to the factory
            // here, and the current Ejercicio and month are used instead of DTO values.
            CotizacionRegimenAgrario cotizacionRegimenAgrario = CotizacionFactory.CreateCotizacionRegimenAgrario(cotizacionService.GetEjercicioActual(), cotizacionService.GetMesActual());
            return cotizacionRegimenAgrario.ProjectedAs<CotizacionRegimenAgrarioDto>(TypeAdapter);
        }
    }

}
