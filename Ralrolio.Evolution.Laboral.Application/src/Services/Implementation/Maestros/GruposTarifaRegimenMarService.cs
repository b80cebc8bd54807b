/*
 * Maintains sea-regime tariff groups. It maps DTOs to entities together with their zones and
 * per-zone limits, clones a group into the following year, deletes child rows before the group,
 * and builds starting limits or zones when a regime is picked. Work on regimes, plain limits and
 * the highest year is handed to a GruposTarifaService that this service creates itself.
 * EntityFromDto fills the regime before the zones, because every zone limit takes the group's
 * regime. Permission checks use the tariff group CRUD and access keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class GruposTarifaRegimenMarService : BaseService<GrupoTarifaRegimenMar, GrupoTarifaRegimenMarDto>, 
                                    IGruposTarifaRegimenMarService
    {
        /// <summary>
        /// Sibling service created in the constructor; it supplies the highest year, regime
        /// filling, plain-limit filling and the regime list.
        /// </summary>
        GruposTarifaService gruposTarifaService;
        public GruposTarifaRegimenMarService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
                                            IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            // The last three constructor arguments are passed as null; only the four shared
            // dependencies are forwarded.
            gruposTarifaService = new GruposTarifaService(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker, null, null, null);
        }


        #region Clone Methods
        /// <summary>
        /// Builds an unsaved copy of the stored group from a fresh factory entity and returns it as
        /// a DTO. Its plain limits and zones, with each zone's limits, are cloned through
        /// CloneList.
        /// </summary>
        public override GrupoTarifaRegimenMarDto Clone(int entityId)
        {
            GrupoTarifaRegimenMar entity = RepositoryFactory.GetById<GrupoTarifaRegimenMar>(entityId);
            GrupoTarifaRegimenMar copia = GrupoTarifaFactory.CreateGrupoTarifaRegimenMar(1, 1);
            copia = CopyPropertyValuesFromDto(copia, entity);

            // The copy moves one year past the newest group of the same regime. If the highest
            // year stored for that regime is N, the copy gets N + 1.
            copia.Anyo = gruposTarifaService.GetMaxAnyo(entity.Regimen) + 1;
            // The copied property values may carry the original's collections, so they are emptied
            // before the cloned items are added.
            copia.Limites.Clear();
            CloneList(entity.Limites,
                      GrupoTarifaFactory.CreateLimite,
                      copia.AddLimiteGrupoTarifa,
                      true);

            // Clonamos las Zonas del Grupo
            copia.ZonasGrupoRegimenMar.Clear();
            CloneList(entity.ZonasGrupoRegimenMar,
                      GrupoTarifaFactory.CreateZonaGrupo,
                      copia.AddZonaGrupo,
                      true,
                      FillZonasGrupo);

            // After cloning, each zone limit is pointed at the copy, at its own copied zone and at
            // the copy's regime. This keeps it from referring to whatever the cloning left there.
            if (copia.ZonasGrupoRegimenMar != null && copia.ZonasGrupoRegimenMar.Count > 0)
            {
                foreach (var zona in copia.ZonasGrupoRegimenMar)
                {
                    if (zona.LimitesGrupoRegimenMar != null && zona.LimitesGrupoRegimenMar.Count > 0)
                    {
                        foreach (var limite in zona.LimitesGrupoRegimenMar)
                        {
                            limite.GrupoTarifa = copia;
                            limite.ZonaGrupoRegimenMar = zona;
                            limite.Regimen = copia.Regimen;
                        }
                    }
                }
            }

            return copia.ProjectedAs<GrupoTarifaRegimenMarDto>(TypeAdapter);
        }

        /// <summary>
        /// Callback that CloneList runs for each cloned zone. It replaces the copied zone's limits
        /// with clones of the original zone's limits.
        /// </summary>
        private void FillZonasGrupo(ZonaGrupoRegimenMar original, ZonaGrupoRegimenMar copia)
        {
            copia.LimitesGrupoRegimenMar.Clear();
            CloneList(original.LimitesGrupoRegimenMar,
                      GrupoTarifaFactory.CreateLimiteGrupoRegimenMar,
                      copia.AddLimiteGrupoTarifa,
                      true);
        }
        #endregion

        #region Entity/Dto Mapping methods

        /// <summary>
        /// New DTOs start from a factory entity; existing ones load the stored entity by Id and
        /// overwrite its values with the DTO's. The order matters: the regime must be filled before
        /// FillZonasGrupo, which passes entity.Regimen down to every zone limit.
        /// </summary>
        public override GrupoTarifaRegimenMar EntityFromDto(GrupoTarifaRegimenMarDto dto)
        {
            var entity = dto.IsNew
                             ? GrupoTarifaFactory.CreateGrupoTarifaRegimenMar(1, 1)
                             : RepositoryFactory.GetById<GrupoTarifaRegimenMar>(dto.Id);

            entity = CopyPropertyValuesFromDto(entity, dto);

            // Rellenamos zona maritima / régimen
            gruposTarifaService.FillRegimen(entity, dto);    

            // Rellenamos la lista de Limites
            gruposTarifaService.FillLimites(entity, dto);

            FillZonasGrupo(entity, dto);

            return entity;
        }

        /// <summary>
        /// Rebuilds the group's zones from the DTO. Existing zones are reloaded by Id and new ones
        /// come from the factory. A null or empty DTO list leaves the group with no zones.
        /// </summary>
        private void FillZonasGrupo(GrupoTarifaRegimenMar entity, GrupoTarifaRegimenMarDto dto)
        {
            entity.ZonasGrupoRegimenMar.Clear();
            if (dto.ZonasGrupoRegimenMar != null && dto.ZonasGrupoRegimenMar.Count > 0)
            {
                foreach (var item in dto.ZonasGrupoRegimenMar)
                {
                    ZonaGrupoRegimenMar zonaGrupo = (!item.IsNew) ? RepositoryFactory.GetById<ZonaGrupoRegimenMar>(item.Id) :
                                                                    GrupoTarifaFactory.CreateZonaGrupo();

                    zonaGrupo = CopyPropertyValuesFromDto(zonaGrupo, item);

                    // The maritime zone reference is resolved separately from the plain property
                    // copy.
                    zonaGrupo.ZonaMaritima = CopyReference<ZonaGrupoRegimenMar, ZonaGrupoRegimenMarDto, ZonaMaritima>(zonaGrupo, item, "ZonaMaritima");

                    #region Lista Limites Grupo
                    // The result replaces the zone's list, so a zone whose DTO has no limits ends
                    // up with a null list here.
                    zonaGrupo.LimitesGrupoRegimenMar = FillLimitesZona(zonaGrupo, item, entity, entity.Regimen);
                    #endregion

                    entity.ZonasGrupoRegimenMar.Add(zonaGrupo);
                }
            }
        }

        /// <summary>
        /// Clears the zone's limits and refills them from the DTO, reloading existing limits by Id.
        /// Each limit is tied to the given group and regime. It returns the refilled list, or null
        /// when the DTO has no limits.
        /// </summary>
        public IList<LimiteGrupoRegimenMar> FillLimitesZona(ZonaGrupoRegimenMar entity, ZonaGrupoRegimenMarDto dto, GrupoTarifaRegimenMar grupo, Regimen regimen)
        {
            entity.LimitesGrupoRegimenMar.Clear();
            if (dto.LimitesGrupoRegimenMar != null && dto.LimitesGrupoRegimenMar.Count > 0)
            {
                foreach (var limiteItem in dto.LimitesGrupoRegimenMar)
                {
                    LimiteGrupoRegimenMar limiteZona = (!limiteItem.IsNew) ?
                                                       RepositoryFactory.GetById<LimiteGrupoRegimenMar>(limiteItem.Id) :
                                                       GrupoTarifaFactory.CreateLimiteGrupoRegimenMar();

                    limiteZona = CopyPropertyValuesFromDto(limiteZona, limiteItem);
                    limiteZona.GrupoTarifa = grupo;
                    limiteZona.Regimen = regimen;

                    entity.LimitesGrupoRegimenMar.Add(limiteZona);
                }

                return entity.LimitesGrupoRegimenMar;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A new group starts at the year that GetMaxAnyo gives for no regime.
        /// </summary>
        public override GrupoTarifaRegimenMarDto NewDto()
        {
            return GrupoTarifaFactory.CreateGrupoTarifaRegimenMar(gruposTarifaService.GetMaxAnyo(null), 1).ProjectedAs<GrupoTarifaRegimenMarDto>(TypeAdapter);
        }

        #endregion

        /// <summary>
        /// Removes the group's dependent rows before the group itself. Plain limits go first, then
        /// the zone limits gathered across all zones, and only then the zones those limits belong
        /// to.
        /// </summary>
        public override void BeforeDelete(int entityId)
        {
            GrupoTarifaRegimenMar entity = RepositoryFactory.GetById<GrupoTarifaRegimenMar>(entityId);

            if (entity.Limites != null && entity.Limites.Count > 0)
                RepositoryFactory.DeleteRange<LimiteGrupoTarifa>(entity.Limites);

            // Primero eliminamos los LimiteGrupoRegimenMar, en caso que existan
            if (entity.ZonasGrupoRegimenMar != null && entity.ZonasGrupoRegimenMar.Count > 0)
            {
                // Flattens the limits of every zone into one list, so a single DeleteRange call
                // removes them all.
                IList<LimiteGrupoRegimenMar> listaLimites = entity.ZonasGrupoRegimenMar.SelectMany(x => x.LimitesGrupoRegimenMar).ToList();
                RepositoryFactory.DeleteRange<LimiteGrupoRegimenMar>(listaLimites);
                RepositoryFactory.DeleteRange<ZonaGrupoRegimenMar>(entity.ZonasGrupoRegimenMar);
            }
        }

        /// <summary>
        /// A null validation result counts as invalid.
        /// </summary>
        protected override bool Validate(GrupoTarifaRegimenMar entity)
        {
            var validationResults = entity.Validate();
            return validationResults != null && validationResults.IsValid;
        }


        public IList<RegimenDto> GetRegimenes()
        {
            return gruposTarifaService.GetRegimenes();
        }

        public GrupoTarifaRegimenMarDto FillLimites(GrupoTarifaRegimenMarDto grupoTarifaDto)
        {
            // A null DTO, or one without a positive RegimenId, is returned unchanged. Otherwise
            // the DTO is rebuilt through EntityFromDto so that the switch can read the loaded
            // regime.
            if (grupoTarifaDto != null && !(grupoTarifaDto.RegimenId <= 0))
            {
                var entity = EntityFromDto(grupoTarifaDto);
                GrupoTarifaRegimenMarDto dto = null;

                // Groups with no contribution group get generated limits for the regime value; the
                // three maritime kinds get zones with empty limits instead. Any other value, or no
                // value, leaves dto null and null is returned.
                switch ((entity.Regimen.GrupoCotizacion))
                {
                    case GrupoCotizacionEnum.Ninguno:
                        // The generated limits replace any limits filled from the DTO.
                        entity.Limites = GrupoTarifaFactory.CreateLimites(entity.Regimen.Value);
                        dto = entity.ProjectedAs<GrupoTarifaRegimenMarDto>(TypeAdapter);
                        break;

                    case GrupoCotizacionEnum.RegimenMaritimoGeneral:
                    case GrupoCotizacionEnum.Pesca:
                    case GrupoCotizacionEnum.Mar:
                        dto = entity.ProjectedAs<GrupoTarifaRegimenMarDto>(TypeAdapter);
                        // The zone list is copied from the first stored group with the same
                        // contribution group, each zone getting fresh empty limits.
                        dto.ZonasGrupoRegimenMar = new System.Collections.ObjectModel.ObservableCollection<ZonaGrupoRegimenMarDto>(CreateZonasGrupoRegimenMar(entity.Regimen.GrupoCotizacion.Value));
                        break;

                }

                return dto;
            }

            return grupoTarifaDto;
        }

        /// <summary>
        /// Filters groups by Id and flattens their plain limits. An unknown Id gives an empty list.
        /// </summary>
        public IList<LimiteGrupoTarifaDto> GetLimites(int idGrupoTarifa)
        {
            IList<LimiteGrupoTarifa> lista = RepositoryFactory.GetAll<GrupoTarifaRegimenMar>().Where(r => r.Id == idGrupoTarifa)
                                                              .SelectMany(r => r.Limites)
                                                              .ToList();

            return lista.ProjectedAsCollection<LimiteGrupoTarifa, LimiteGrupoTarifaDto>(TypeAdapter);
        }

        /// <summary>
        /// Returns an empty list for every Id.
        /// </summary>
        public IList<LimiteRegimenArtistasDto> GetLimitesArtistas(int idGrupoTarifa)
        {
            return new List<LimiteRegimenArtistasDto>();
        }

        public IList<LimiteRegimenEmpleadosHogarDto> GetLimitesEmpleadosHogar(int idGrupoTarifa)
        {
            // Selecting by id yields the limits of at most one household group, each once; a sea
            // group has none, so its list is empty.
            IList<LimiteRegimenEmpleadosHogar> lista = RepositoryFactory.GetAll<GrupoTarifaRegimenEmpleadosHogar>().Where(r => r.Id == idGrupoTarifa)
                                                                        .SelectMany(r => r.LimitesEmpleadosHogar)
                                                                        .ToList();

            // ToList does not return null, so in practice the projection below runs even when no
            // rows match.
            if (lista == null)
            {
                return new List<LimiteRegimenEmpleadosHogarDto>();
            }

            return lista.ProjectedAsCollection<LimiteRegimenEmpleadosHogar, LimiteRegimenEmpleadosHogarDto>(TypeAdapter);
        }

        /// <summary>
        /// Returns null when no Id is given, the regime is not found, or the regime has no
        /// contribution group.
        /// </summary>
        public GrupoCotizacionEnum? GetGrupoCotizacionByRegimen(Int32? regimenId)
        {
            GrupoCotizacionEnum? grupoCotizacion = null;
            if (regimenId.HasValue)
            {
                var regimen = RepositoryFactory.GetById<Regimen>(regimenId.Value);
                if (regimen != null && regimen.GrupoCotizacion.HasValue)
                {
                    grupoCotizacion = regimen.GrupoCotizacion.Value;
                }
            }
            return grupoCotizacion;
        }

        public IList<GrupoCotizacionDto> GetGruposCotizacion()
        {
            return RepositoryFactory.GetAll<GrupoCotizacion>().ProjectedAsCollection<GrupoCotizacion, GrupoCotizacionDto>(TypeAdapter);
        }
        public IList<ZonaPescaDto> GetZonasPesca()
        {
            return RepositoryFactory.GetAll<ZonaPesca>().ProjectedAsCollection<ZonaPesca, ZonaPescaDto>(TypeAdapter);
        }
        public IList<ModalidadPescaDto> GetModalidadesPesca()
        {
            return RepositoryFactory.GetAll<ModalidadPesca>().ProjectedAsCollection<ModalidadPesca, ModalidadPescaDto>(TypeAdapter);
        }
        /// <summary>
        /// Takes the first stored group whose regime has the given contribution group, with no
        /// ordering applied. For each of its zones it builds a DTO holding the zone value, the
        /// projected maritime zone and a fresh factory set of limits. If no group matches, the list
        /// is empty.
        /// </summary>
        public IList<ZonaGrupoRegimenMarDto> CreateZonasGrupoRegimenMar(GrupoCotizacionEnum grupoCotizacion)
        {
            IList<ZonaGrupoRegimenMarDto> zonasGrupoRegimenMarDto = new List<ZonaGrupoRegimenMarDto>();

            GrupoTarifaRegimenMar ultimoGrupo = RepositoryFactory.GetAll<GrupoTarifaRegimenMar>()
                                                           .Where(x => x.Regimen.GrupoCotizacion.HasValue && x.Regimen.GrupoCotizacion.Value == grupoCotizacion)
                                                           .FirstOrDefault();

            if (ultimoGrupo != null && ultimoGrupo.ZonasGrupoRegimenMar != null)
            {
                foreach (var zona in ultimoGrupo.ZonasGrupoRegimenMar)
                {
                    var zonaGrupoRegimenMarDto = new ZonaGrupoRegimenMarDto();
                    zonaGrupoRegimenMarDto.Zona = zona.Zona;
                    zonaGrupoRegimenMarDto.ZonaMaritima = zona.ZonaMaritima.ProjectedAs<ZonaMaritimaDto>();
                    zonaGrupoRegimenMarDto.LimitesGrupoRegimenMar = new System.Collections.ObjectModel.ObservableCollection<LimiteGrupoRegimenMarDto>(
                                    GrupoTarifaFactory.CreateLimitesGrupoRegimenMar().ProjectedAsCollection<LimiteGrupoRegimenMar, LimiteGrupoRegimenMarDto>());

                    zonasGrupoRegimenMarDto.Add(zonaGrupoRegimenMarDto);
                }
            }

            return zonasGrupoRegimenMarDto;
        }

        /// <summary>
        /// Permission key required for create, update and delete.
        /// </summary>
        protected override string CrudPermission
        {
            get
            {
                return PermisosMaestros.CrudGruposTarifa.ToString();
            }
        }

        /// <summary>
        /// Permission key required to read tariff groups.
        /// </summary>
        protected override string ReadPermission
        {
            get
            {
                return PermisosMaestros.AccesoGruposTarifa.ToString();
            }
        }
    }
}
