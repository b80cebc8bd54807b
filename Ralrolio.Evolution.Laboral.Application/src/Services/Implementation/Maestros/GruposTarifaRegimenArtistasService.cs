/*
 * Handles the artists-regime variant of a rate group. It converts DTOs to entities and back,
 * clones a group into a following year and reads the group's limit lists. Regime lookup, year
 * calculation and the standard limits are handed to a private GruposTarifaService built from the
 * same dependencies. The artist-specific limits are filled here. EntityFromDto is the shared
 * conversion step, and FillLimites reuses it before replacing the standard limits.
 */
using System.Collections.Generic;
using System.Linq;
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
    public class GruposTarifaRegimenArtistasService : BaseService<GrupoTarifaRegimenArtistas, GrupoTarifaRegimenArtistasDto>
            , IGruposTarifaService<GrupoTarifaRegimenArtistasDto>
    {
        /// <summary>
        /// Helper shared by Clone, EntityFromDto, NewDto and GetRegimenes for the regime, year and
        /// standard-limit logic.
        /// </summary>
        private GruposTarifaService gruposTarifaService;

        public GruposTarifaRegimenArtistasService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker) :
            base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            // The three trailing constructor arguments are passed as null.
            gruposTarifaService = new GruposTarifaService(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker, null, null, null);

        }

        public override GrupoTarifaRegimenArtistasDto Clone(int entityId)
        {
            // The loaded entity is used directly, with no null check before its properties are
            // read.
            var entity = RepositoryFactory.GetById<GrupoTarifaRegimenArtistas>(entityId);
            var entityCloned = GrupoTarifaFactory.CreateGrupoTarifaRegimenArtistas(1, 1);
            entityCloned = entityCloned.CopyPropertyValuesFromDto(entity, true);
            // The clone moves one year past the latest year stored for the source's regime; if
            // that maximum is 5, the clone gets 6.
            entityCloned.Anyo = gruposTarifaService.GetMaxAnyo(entity.Regimen) + 1;

            // Limites is emptied before CloneList refills it, so the clone holds only the limits
            // that CloneList adds.
            entityCloned.Limites.Clear();
            CloneList(entity.Limites, GrupoTarifaFactory.CreateLimite, entityCloned.AddLimiteGrupoTarifa, true);
            CloneList(entity.LimitesArtistas, GrupoTarifaFactory.CreateLimiteArtistas, entityCloned.AddLimiteRegimenArtistas, true);
            return entityCloned.ProjectedAs<GrupoTarifaRegimenArtistasDto>(TypeAdapter);
        }

        public override GrupoTarifaRegimenArtistas EntityFromDto(GrupoTarifaRegimenArtistasDto dto)
        {
            GrupoTarifaRegimenArtistas entity;
            // A new DTO starts from a fresh factory entity, while an existing one is loaded by id
            // so the DTO values are laid over the stored record.
            if (dto.IsNew)
            {
                entity = GrupoTarifaFactory.CreateGrupoTarifaRegimenArtistas(1, 1);
            }
            else
            {
                entity = RepositoryFactory.GetById<GrupoTarifaRegimenArtistas>(dto.Id);
            }
            // Scalar properties are copied first, then the regime, the standard limits and the
            // artist limits are filled in that order.
            entity = entity.CopyPropertyValuesFromDto(dto);
            gruposTarifaService.FillRegimen(entity, dto);
            gruposTarifaService.FillLimites(entity, dto);
            FillLimitesRegimenArtistas(entity, dto);
            return entity;
        }

        private void FillLimitesRegimenArtistas(GrupoTarifaRegimenArtistas entity, GrupoTarifaRegimenArtistasDto dto)
        {
            // The list is replaced on every call, so the entity ends up with exactly the DTO's
            // limits, and with an empty list when the DTO's list is null or empty.
            entity.LimitesArtistas = new List<LimiteRegimenArtistas>();
            if (dto.LimitesArtistas != null && dto.LimitesArtistas.Count > 0)
            {
                LimiteRegimenArtistas limite;
                foreach (var limiteDto in dto.LimitesArtistas)
                {
                    if (limiteDto.IsNew)
                    {
                        limite = GrupoTarifaFactory.CreateLimiteArtistas();
                    }
                    else
                    {
                        // Existing limits are reloaded by id and then overwritten from their DTO.
                        limite = RepositoryFactory.GetById<LimiteRegimenArtistas>(limiteDto.Id);
                    }
                    limite = limite.CopyPropertyValuesFromDto(limiteDto);

                    entity.LimitesArtistas.Add(limite);
                }
            }
        }

        public override GrupoTarifaRegimenArtistasDto NewDto()
        {
            // The year comes from the helper's GetMaxAnyo called with a null regime.
            return GrupoTarifaFactory.CreateGrupoTarifaRegimenArtistas(gruposTarifaService.GetMaxAnyo(null) , 1).ProjectedAs<GrupoTarifaRegimenArtistasDto>(TypeAdapter);
        }

        protected override bool Validate(GrupoTarifaRegimenArtistas entity)
        {
            var result = entity.Validate();
            // A null validation result counts as invalid.
            return result != null && result.IsValid;
        }

        public IList<RegimenDto> GetRegimenes()
        {
            return gruposTarifaService.GetRegimenes();
        }

        public GrupoTarifaRegimenArtistasDto FillLimites(GrupoTarifaRegimenArtistasDto grupoTarifaDto)
        {
            // A null DTO, or one with no regime chosen (RegimenId zero or negative), is returned
            // unchanged.
            if (grupoTarifaDto == null || grupoTarifaDto.RegimenId <= 0) return grupoTarifaDto;

            var entity = EntityFromDto(grupoTarifaDto);

            // The standard limits are regenerated from the regime, which replaces any limits the
            // DTO carried, while the artist limits filled by EntityFromDto are kept.
            entity.Limites = GrupoTarifaFactory.CreateLimites(entity.Regimen.Value);

            return entity.ProjectedAs<GrupoTarifaRegimenArtistasDto>(TypeAdapter);
        }

        protected override string CrudPermission
        {
            get { return PermisosMaestros.CrudGruposTarifa.ToString(); }
        }

        protected override string ReadPermission
        {
            get { return PermisosMaestros.AccesoGruposTarifa.ToString(); }
        }

        public IList<LimiteGrupoTarifaDto> GetLimites(int idGrupoTarifa)
        {
            // Filters groups by id and then flattens their limits, so an unknown id gives an empty
            // list.
            IList<LimiteGrupoTarifa> limites = RepositoryFactory.GetAll<GrupoTarifaRegimenArtistas>()
               .Where(r => r.Id == idGrupoTarifa)
               .SelectMany(r => r.Limites).ToList();

            return limites.ProjectedAsCollection<LimiteGrupoTarifa, LimiteGrupoTarifaDto>(TypeAdapter);
        }

        public IList<LimiteRegimenArtistasDto> GetLimitesArtistas(int idGrupoTarifa)
        {
            IList<LimiteRegimenArtistas> limitesArtistas = RepositoryFactory.GetAll<GrupoTarifaRegimenArtistas>()
                .Where(r => r.Id == idGrupoTarifa)
                .SelectMany(r=> r.LimitesArtistas).ToList();

            return limitesArtistas.ProjectedAsCollection<LimiteRegimenArtistas, LimiteRegimenArtistasDto>(TypeAdapter);
        }

        public IList<LimiteRegimenEmpleadosHogarDto> GetLimitesEmpleadosHogar(int idGrupoTarifa)
        {
            // This regime variant always returns a new empty list.
            return new List<LimiteRegimenEmpleadosHogarDto>();
        }
    }
}
