/*
 * Maps AgenciaINEM records between entity and DTO for the generic base service, and supplies
 * validation and permission names. EntityFromDto starts from a factory entity or the stored one
 * and copies the DTO values onto it. It then fills Via, Poblacion and Provincia, and each Fill
 * helper resolves its reference differently, so they also fail differently. Clone and NewDto
 * return DTOs of unsaved factory entities.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Entities.Authorization;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class AgenciaINEMService :
        BaseService<AgenciaINEM, AgenciaINEMDto>,
        IAgenciaINEMService
    {
        public AgenciaINEMService(IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// No references are reassigned after the copy, so the clone carries only what
        /// CopyPropertyValuesFromDto transfers.
        /// </summary>
        public override AgenciaINEMDto Clone(int entityId)
        {
            var agenciaINEM = RepositoryFactory.GetById<AgenciaINEM>(entityId);
            var agenciaINEMNew = AgenciasInemFactory.CreateAgenciaINEM();

            agenciaINEMNew = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(agenciaINEMNew, agenciaINEM, true);

            return agenciaINEMNew.ProjectedAs<AgenciaINEMDto>(TypeAdapter);
        }

        public override AgenciaINEM EntityFromDto(AgenciaINEMDto agenciaINEMDto)
        {
            AgenciaINEM agenciaINEM;
            // IsNew selects either a new factory entity or the persisted AgenciaINEM with
            // agenciaINEMDto.Id.
            if (agenciaINEMDto.IsNew)
            {
                agenciaINEM = AgenciasInemFactory.CreateAgenciaINEM();                
            }
            else
            {
                agenciaINEM = RepositoryFactory.GetById<AgenciaINEM>(agenciaINEMDto.Id);                
            }          

            agenciaINEM = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(agenciaINEM, agenciaINEMDto);

            // The Fill steps run after the value copy, so their assignments override anything the
            // copy set on these properties.
            FillVia(agenciaINEM, agenciaINEMDto);
            FillPoblacion(agenciaINEM, agenciaINEMDto);
            FillProvincia(agenciaINEM, agenciaINEMDto);

            return agenciaINEM;
        }

        private void FillVia(AgenciaINEM agenciaINEM, AgenciaINEMDto agenciaINEMDto)
        {
            if (agenciaINEMDto.Via == null)
                return;

            // Via is not looked up in the repository. The nested DTO is projected into a TipoVia
            // through the TypeAdapter, so the entity gets an object built from the DTO's values.
            agenciaINEM.Via = agenciaINEMDto.Via.ProjectedAs<TipoVia>(TypeAdapter);
        }

        private void FillPoblacion(AgenciaINEM agenciaINEM, AgenciaINEMDto agenciaINEMDto)
        {
            // Null or 0 means no town and leaves Poblacion as it was. There is no try/catch around
            // this lookup, so a data-access exception here reaches the caller, unlike in
            // FillProvincia.
            if (!agenciaINEMDto.PoblacionId.HasValue || agenciaINEMDto.PoblacionId == 0)
                return;

            agenciaINEM.Poblacion = RepositoryFactory.GetById<Poblacion>(agenciaINEMDto.PoblacionId.Value);
        }

        private void FillProvincia(AgenciaINEM agenciaINEM, AgenciaINEMDto agenciaINEMDto)
        {
            if (agenciaINEMDto.Provincia == null)
                return;

            try
            {
                agenciaINEM.Provincia =
                    RepositoryFactory.GetById<Provincia>(
                        agenciaINEMDto.Provincia.Id);
            }
            catch (InfraestructureDataException ex)
            {
                // Provincia lookup failures are logged and swallowed, leaving the previous
                // Provincia in place.
                LoggerManager.GetLogger<AgenciaINEMService>()
                    .Error("Error on FillProvincia", ex);
            }
        }

        public override AgenciaINEMDto NewDto()
        {
            // A fresh factory entity is projected, so a new form starts with the same defaults
            // that EntityFromDto uses when IsNew is true.
            var agenciaINEM = AgenciasInemFactory.CreateAgenciaINEM();             
            return agenciaINEM.ProjectedAs<AgenciaINEMDto>(TypeAdapter);
        }

        protected override bool Validate(AgenciaINEM entity)
        {
            return entity.Validate().IsValid;
        }

        protected override string CrudPermission
        {
            // Both permission names are string forms of PermisosMaestros members for INEM
            // agencies.
            get { return PermisosMaestros.CrudAgenciasINEM.ToString(); }
        }

        protected override string ReadPermission
        {
            get { return PermisosMaestros.AccesoAgenciasINEM.ToString(); }
        }
    }
}
