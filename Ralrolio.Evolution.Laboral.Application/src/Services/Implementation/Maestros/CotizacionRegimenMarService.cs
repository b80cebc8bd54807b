/*
 * Manages the cotización records of the Mar regime: it makes blank DTOs, clones stored records and
 * maps DTOs onto entities. It relies on a private CotizacionService built from the same four
 * dependencies. That inner service supplies the current ejercicio and month, fills the Regimen and
 * CotizacionFormacion references onto an entity, and lists the regímenes. As a result, both
 * services apply one set of rules to those parts.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class CotizacionRegimenMarService : BaseService<CotizacionRegimenMar, CotizacionRegimenMarDto>, ICotizacionService<CotizacionRegimenMarDto>
     {
           /// <summary>
           /// Built in the constructor and kept for the life of this service; its ejercicio and
           /// month come from the BaseCotizacion repository rather than from this regime's records
           /// alone.
           /// </summary>
           private CotizacionService cotizacionService;
        public CotizacionRegimenMarService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            cotizacionService = new CotizacionService(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker);
        }

        /// <summary>
        /// Returns a copy of the stored record that is not saved here and is moved to the current
        /// period. The factory-made entity takes the source's values, and then Ejercicio and
        /// MesInicioAplicacion are overwritten with the latest stored period. The copy also gets
        /// its own new CotizacionFormacion, filled from the source's, instead of sharing the
        /// source's instance.
        /// </summary>
        public override CotizacionRegimenMarDto Clone(int entityId)
        {
            CotizacionRegimenMar cotizacionRegMar = RepositoryFactory.GetById<CotizacionRegimenMar>(entityId);
            CotizacionRegimenMar newRegMar = CotizacionFactory.CreateCotizacionRegimenMar();
            newRegMar = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(newRegMar, cotizacionRegMar, true);
            newRegMar.Ejercicio = cotizacionService.GetEjercicioActual();
            newRegMar.MesInicioAplicacion = cotizacionService.GetMesActual();
            newRegMar.CotizacionFormacion = CotizacionFactory.CreateCotizacionFormacion();
            newRegMar.CotizacionFormacion = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(newRegMar.CotizacionFormacion, cotizacionRegMar.CotizacionFormacion, true);
            return newRegMar.ProjectedAs<CotizacionRegimenMarDto>(TypeAdapter);
        }

        /// <summary>
        /// A new DTO gets a factory entity tied to a freshly created Mar regimen, and an existing
        /// one is reloaded by Id. The DTO's values are copied on first, and only then are Regimen
        /// and CotizacionFormacion filled, so the references they set are the ones the entity ends
        /// with. If the DTO carries no Regimen, a new entity keeps the Mar regimen from the
        /// factory.
        /// </summary>
        public override CotizacionRegimenMar EntityFromDto(CotizacionRegimenMarDto regimenGeneralDtoObject)
        {
            CotizacionRegimenMar cot;
            if (regimenGeneralDtoObject.IsNew)
            {
                cot = CotizacionFactory.CreateCotizacionRegimenMar(regimenGeneralDtoObject.Ejercicio,
                    regimenGeneralDtoObject.MesInicioAplicacion, RegimenFactory.CreateRegimen(RegimenEnum.Mar, null));
            }
            else
            {
                cot = RepositoryFactory.GetById<CotizacionRegimenMar>(regimenGeneralDtoObject.Id);
            }

            cot = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(cot, regimenGeneralDtoObject);
            cotizacionService.FillRegimen(regimenGeneralDtoObject, cot);
            cotizacionService.FillFormacion(regimenGeneralDtoObject, cot);

            return cot;
        }
    


        /// <summary>
        /// The blank DTO starts in the latest stored period, or in the current calendar year and
        /// month when no cotización exists yet.
        /// </summary>
        public override CotizacionRegimenMarDto NewDto()
        {
            return CotizacionFactory.CreateCotizacionRegimenMar(cotizacionService.GetEjercicioActual(), cotizacionService.GetMesActual()).ProjectedAs<CotizacionRegimenMarDto>(TypeAdapter);
        }

        protected override bool Validate(CotizacionRegimenMar entity)
        {
            return entity.Validate().IsValid;
        }
        

        /// <summary>
        /// Same list as CotizacionService returns, since the call is passed straight to it.
        /// </summary>
        public IList<RegimenDto> GetRegimenes()
        {
            return cotizacionService.GetRegimenes();
        }


        /// <summary>
        /// Uses the same permission names as CotizacionService.
        /// </summary>
        protected override string CrudPermission => "CrudPorcentajesCotizacion";
        protected override string ReadPermission => "AccesoPorcentajesCotizacion";
        
        /// <summary>
        /// Exposes GetById under the ICotizacionService contract, returned as a BaseCotizacionDto.
        /// </summary>
        public BaseCotizacionDto GetCotizacion(int id)
        {
            return GetById(id);
        } 
    }
}
