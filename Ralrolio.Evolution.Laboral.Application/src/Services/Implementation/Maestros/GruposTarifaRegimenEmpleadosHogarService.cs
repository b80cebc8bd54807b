/*
 * Maps tariff groups of type GrupoTarifaRegimenEmpleadosHogar between entities and DTOs on top of
 * the generic BaseService. It delegates regime handling, general limits, the highest stored year
 * and the regime list to an inner GruposTarifaService. It handles the LimitesEmpleadosHogar
 * collection itself. A DTO becomes an entity by creating or loading it, copying its scalar
 * properties and then rebuilding its limit collections. Clone builds an unsaved copy of a stored
 * group for the next year, and the Get methods read limit lists for one group id.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    using System.Collections.Generic;
    using System.Linq;
    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Infraestructure.Validation;
    using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;

    public class GruposTarifaRegimenEmpleadosHogarService : BaseService<GrupoTarifaRegimenEmpleadosHogar, GrupoTarifaRegimenEmpleadosHogarDto>, IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto>
    {
        #region private members

        /// <summary>
        /// Created in the constructor with the same four dependencies as the base and null for its
        /// last three arguments; this class calls only its GetMaxAnyo, FillRegimen, FillLimites and
        /// GetRegimenes.
        /// </summary>
        private GruposTarifaService gruposTarifaService;

        #endregion

        #region constructor

        public GruposTarifaRegimenEmpleadosHogarService(
            IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            this.gruposTarifaService = new GruposTarifaService(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker, null, null, null);
        }

        #endregion

        #region IGruposTarifa Members

        /// <summary>
        /// Returns a DTO only; nothing is persisted here. If the highest Anyo stored for the
        /// original's regime is N, the copy gets N+1.
        /// </summary>
        public override GrupoTarifaRegimenEmpleadosHogarDto Clone(int entityId)
        {
            // Entidades base
            var original = this.RepositoryFactory.GetById<GrupoTarifaRegimenEmpleadosHogar>(entityId);
            // Starts from a fresh factory entity so the copy carries no identity of the original;
            // its properties are then copied from the loaded original.
            var entity = GrupoTarifaFactory.CreateGrupoTarifaRegimenEmpleadosHogar(1, 1);

            // Datos del original a la clonada
            entity = (GrupoTarifaRegimenEmpleadosHogar)DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, original, true);

            (entity).Anyo = gruposTarifaService.GetMaxAnyo(original.Regimen) + 1;
            (entity).Limites.Clear();

            // Clonar los limites de tarifa.
            this.CloneList(original.Limites, GrupoTarifaFactory.CreateLimite, entity.AddLimiteGrupoTarifa);

            // Clonar los limites de regimen empleados hogar.
            this.CloneList(original.LimitesEmpleadosHogar, GrupoTarifaFactory.CreateLimiteEmpleadosHogar, entity.AddLimiteRegimenEmpleadosHogar);
            

            return entity.ProjectedAs<GrupoTarifaRegimenEmpleadosHogarDto>(this.TypeAdapter);
        }

        /// <summary>
        /// New DTOs get a factory entity and existing ones are loaded by Id, so edits apply to the
        /// stored instance.
        /// </summary>
        public override GrupoTarifaRegimenEmpleadosHogar EntityFromDto(GrupoTarifaRegimenEmpleadosHogarDto dto)
        {
            // Entidades & Dtos
            GrupoTarifaRegimenEmpleadosHogar entity = dto.IsNew ? GrupoTarifaFactory.CreateGrupoTarifaRegimenEmpleadosHogar(1, 1) : this.RepositoryFactory.GetById<GrupoTarifaRegimenEmpleadosHogar>(dto.Id);

            //  Dto a Entidad.
            entity = (GrupoTarifaRegimenEmpleadosHogar)DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);
            // Runs after the property copy so the regime and limits set here are what remains on
            // the entity.
            gruposTarifaService.FillRegimen(entity, dto);
            gruposTarifaService.FillLimites(entity, dto);

            // Domestic-employee limits are handled here because the shared helper only fills the
            // general limits.
            this.FillLimitesRegimenEmpleadosHogar(entity, dto);

            return entity;
        }

        private void FillLimitesRegimenEmpleadosHogar(GrupoTarifaRegimenEmpleadosHogar entity, GrupoTarifaRegimenEmpleadosHogarDto dto)
        {
            // The list is always replaced, so limits missing from the DTO are dropped from the
            // entity, and a null or empty DTO list leaves it empty.
            entity.LimitesEmpleadosHogar = new List<LimiteRegimenEmpleadosHogar>();
            if (dto.LimitesEmpleadosHogar != null && dto.LimitesEmpleadosHogar.Count > 0)
            {
                foreach (var limite in dto.LimitesEmpleadosHogar)
                {
                    // Each item is either new from the factory or loaded by its Id, then
                    // overwritten with the DTO's values.
                    var limiteEntity = limite.IsNew ? GrupoTarifaFactory.CreateLimiteEmpleadosHogar() : this.RepositoryFactory.GetById<LimiteRegimenEmpleadosHogar>(limite.Id);
                    limiteEntity = (LimiteRegimenEmpleadosHogar)DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(limiteEntity, limite, false);
                    entity.LimitesEmpleadosHogar.Add(limiteEntity);
                }
             }
        }

        public override GrupoTarifaRegimenEmpleadosHogarDto NewDto()
        {
            // Passes null as the regime and uses GetMaxAnyo's result directly as the year, without
            // the +1 that Clone adds.
            return GrupoTarifaFactory.CreateGrupoTarifaRegimenEmpleadosHogar(gruposTarifaService.GetMaxAnyo(null), 1).ProjectedAs<GrupoTarifaRegimenEmpleadosHogarDto>(this.TypeAdapter);
        }

        protected override bool Validate(GrupoTarifaRegimenEmpleadosHogar entity)
        {
            InternalValidationResult validation = (entity as Ralrolio.Core.Infraestructure.Validation.ValidatableEntity).Validate();

            // A null validation result counts as invalid.
            return validation != null && validation.IsValid;
        }

        public IList<RegimenDto> GetRegimenes()
        {
            return gruposTarifaService.GetRegimenes();
        }

        public GrupoTarifaRegimenEmpleadosHogarDto FillLimites(GrupoTarifaRegimenEmpleadosHogarDto grupoTarifaDto)
        {
            // Nothing is looked up without a regime; a null DTO or RegimenId 0 returns the
            // argument unchanged.
            if (grupoTarifaDto == null || grupoTarifaDto.RegimenId <= 0)
            {
                return grupoTarifaDto;
            }

            var entity = this.EntityFromDto(grupoTarifaDto);
            // Replaces the limits just filled from the DTO with the factory's default set for the
            // entity's regime.
            entity.Limites = GrupoTarifaFactory.CreateLimites(entity.Regimen.Value);

            return entity.ProjectedAs<GrupoTarifaRegimenEmpleadosHogarDto>(this.TypeAdapter);
        }

        #endregion

        #region Authorization

        /// <summary>
        /// Permission names checked by the base service for write and read operations respectively.
        /// </summary>
        protected override string CrudPermission
        {
            get { return "CrudGruposTarifa".ToString(); }
        }

        protected override string ReadPermission
        {
            get { return "AccesoGruposTarifa".ToString(); }
        }

        #endregion

        public IList<LimiteGrupoTarifaDto> GetLimites(int idGrupoTarifa)
        {
            // Filters by group id, then flattens its limits; an unknown id yields an empty list
            // rather than an error.
            var limites = this.RepositoryFactory.GetAll<GrupoTarifaRegimenEmpleadosHogar>().Where(r => r.Id == idGrupoTarifa).SelectMany(r => r.Limites).ToList();
            return limites.ProjectedAsCollection<LimiteGrupoTarifa, LimiteGrupoTarifaDto>(this.TypeAdapter);
        }

        public IList<LimiteRegimenArtistasDto> GetLimitesArtistas(int idGrupoTarifa)
        {
            // Always empty, since this group type keeps no artist limits.
            return new List<LimiteRegimenArtistasDto>();
        }

        public IList<LimiteRegimenEmpleadosHogarDto> GetLimitesEmpleadosHogar(int idGrupoTarifa)
        {
            // Same query as GetLimites but over LimitesEmpleadosHogar.
            var limites = this.RepositoryFactory.GetAll<GrupoTarifaRegimenEmpleadosHogar>().Where(r => r.Id == idGrupoTarifa).SelectMany(r => r.LimitesEmpleadosHogar).ToList();
            return limites.ProjectedAsCollection<LimiteRegimenEmpleadosHogar, LimiteRegimenEmpleadosHogarDto>(this.TypeAdapter);
        }
    }

}
