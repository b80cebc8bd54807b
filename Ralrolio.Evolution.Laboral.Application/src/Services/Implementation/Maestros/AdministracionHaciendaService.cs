/*
 * Maps AdministracionHacienda records between entity and DTO for the generic base service, and
 * supplies its validation and permission names. EntityFromDto builds a new entity from the factory
 * or loads the stored one by id. It then copies the DTO values onto it and resolves Via, Poblacion
 * and Provincia through the repository with the three Fill helpers. Clone and NewDto both return
 * DTOs projected from factory-made entities, so neither of them saves anything.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Entities.Authorization;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class AdministracionHaciendaService :
        BaseService<AdministracionHacienda, AdministracionHaciendaDto>,
        IAdministracionHaciendaService
    {
        public AdministracionHaciendaService(IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }


        /// <summary>
        /// Loads the source record, copies its values onto a new factory entity and returns that as
        /// a DTO. The copy is not persisted here.
        /// </summary>
        public override AdministracionHaciendaDto Clone(int entityId)
        {
            var administracionHacienda =
                RepositoryFactory.GetById<AdministracionHacienda>(entityId);
            var administracionHaciendaNew = AdministracionHaciendaFactory.CreateAdministracionHacienda();

            administracionHaciendaNew = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(administracionHaciendaNew
                                                                                          , administracionHacienda, true);

            // The three related references are assigned directly after the bulk copy, so the clone
            // points at the same TipoVia, Provincia and Poblacion instances as the source record.
            administracionHaciendaNew.Via =
                administracionHacienda.Via;
            administracionHaciendaNew.Provincia =
                administracionHacienda.Provincia;
            administracionHaciendaNew.Poblacion =
                administracionHacienda.Poblacion;

            return administracionHaciendaNew.ProjectedAs<AdministracionHaciendaDto>(TypeAdapter);
        }

        public override AdministracionHacienda EntityFromDto(AdministracionHaciendaDto dto)
        {
            AdministracionHacienda administracionHacienda;

            // IsNew chooses between a blank factory entity and the persisted one, so an update
            // modifies the entity loaded by dto.Id.
            if (dto.IsNew)
            {
                administracionHacienda = AdministracionHaciendaFactory.CreateAdministracionHacienda();
            }
            else
            {
                administracionHacienda = RepositoryFactory.GetById<AdministracionHacienda>(dto.Id);
                
            }

            administracionHacienda = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(administracionHacienda
                                                                                           , dto);

            // These run after the value copy, so the references they assign are the final ones on
            // the returned entity.
            FillVia(administracionHacienda, dto);
            FillPoblacion(administracionHacienda, dto);
            FillProvincia(administracionHacienda, dto);

            return administracionHacienda;
        }

        private void FillVia(AdministracionHacienda entity, AdministracionHaciendaDto dto)
        {
            // A null Via in the DTO leaves the entity's current Via untouched rather than clearing
            // it.
            if (dto.Via == null)
                return;

            try
            {
                entity.Via = RepositoryFactory.GetById<TipoVia>(
                    dto.Via.Id);
            }
            catch (InfraestructureDataException ex)
            {
                // An InfraestructureDataException from the lookup is logged and swallowed, so
                // mapping continues and the entity keeps whatever Via it had before.
                LoggerManager.GetLogger<AdministracionHaciendaService>()
                    .Error("Error on FillVia", ex);
            }
        }

        private void FillPoblacion(AdministracionHacienda entity, AdministracionHaciendaDto dto)
        {
            // Both null and 0 count as no town: for example, PoblacionId = 0 returns here and the
            // entity keeps its existing Poblacion.
            if (!dto.PoblacionId.HasValue || dto.PoblacionId == 0)
                return;

            try
            {
                entity.Poblacion = RepositoryFactory.GetById<Poblacion>(
                    dto.PoblacionId.Value);
            }
            catch (InfraestructureDataException ex)
            {
                LoggerManager.GetLogger<AdministracionHaciendaService>()
                    .Error("Error on FillPoblacion", ex);
            }
        }

        private void FillProvincia(AdministracionHacienda entity, AdministracionHaciendaDto dto)
        {
            // Same pattern as FillVia: a null Provincia is skipped, and a data-access failure
            // below is only logged.
            if (dto.Provincia == null)
                return;

            try
            {
                entity.Provincia = RepositoryFactory.GetById<Provincia>(
                    dto.Provincia.Id);
            }
            catch (InfraestructureDataException ex)
            {
                LoggerManager.GetLogger<AdministracionHaciendaService>()
                    .Error("Error on FillProvincia", ex);
            }
        }

        /// <summary>
        /// The DTO is projected straight from a factory entity, so its defaults match what
        /// EntityFromDto creates when IsNew is true.
        /// </summary>
        public override AdministracionHaciendaDto NewDto()
        {
            var administracionHacienda = AdministracionHaciendaFactory.CreateAdministracionHacienda();            
            return administracionHacienda.ProjectedAs<AdministracionHaciendaDto>(TypeAdapter);
        }


        protected override bool Validate(AdministracionHacienda entity)
        {
            // Only the IsValid flag is passed back; the individual results from entity.Validate()
            // are dropped here.
            return entity.Validate().IsValid;
        }

        /// <summary>
        /// The permission names are the ToString() of PermisosMaestros members, so renaming those
        /// members changes the strings returned here.
        /// </summary>
        protected override string CrudPermission
        {
            get { return PermisosMaestros.CrudAdministracionesHacienda.ToString(); }
        }

        protected override string ReadPermission
        {
            get { return PermisosMaestros.AccesoAdministracionesHacienda.ToString(); }
        }
    }
}
