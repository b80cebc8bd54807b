/*
 * Provides create, clone, delete and query operations for GrupoTarifa entities and their Limites,
 * converting between entities and DTOs through the type adapter. Clone and BeforeDelete load the
 * stored entity and pass the work to an injected service for the matching subtype, and only handle
 * plain groups themselves. EntityFromDto creates or loads the entity, copies the DTO values onto
 * it, and then resolves Regimen and rebuilds Limites. GetMaxAnyo supplies the year used by NewDto
 * and by Clone. The subtype services are optional in the constructor and can also be set through
 * properties, so they must be set before Clone or BeforeDelete meets an entity of their subtype.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Authorization.Interfaces;

using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;

using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Validation;
using AutoMapper;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    /// <summary>
    /// Access is checked against the CrudPermission and ReadPermission names declared at the end of
    /// the class.
    /// </summary>
    public class GruposTarifaService :
          BaseService<GrupoTarifa, GrupoTarifaDto>
          , IGruposTarifaService<GrupoTarifaDto>
    {
        private IGruposTarifaService<GrupoTarifaRegimenArtistasDto> _grupoTarifaRegimenArtistasService;
        private IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto> _grupoTarifaRegimenEmpleadosHogarService;
        private IGruposTarifaRegimenMarService _grupoTarifaRegimenMarService;

        #region Constructor

        public GruposTarifaService(IRepositoryFactory repositoryFactory
            , ITypeAdapter typeAdapter
            , IAuthorizationManager authorizationManager
			, IEntityDuplicateChecker duplicateChecker
        	, IGruposTarifaService<GrupoTarifaRegimenArtistasDto> grupoTarifaRegimenArtistasService = null
        	, IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto> grupoTarifaRegimenEmpleadosHogarService = null
        	, IGruposTarifaRegimenMarService grupoTarifaRegimenMarService = null
        	)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            GrupoTarifaRegimenArtistasService = grupoTarifaRegimenArtistasService;
            GrupoTarifaRegimenEmpleadosHogarService = grupoTarifaRegimenEmpleadosHogarService;
            GrupoTarifaRegimenMarService = grupoTarifaRegimenMarService;
        }

        #endregion

        #region Public Properties

        public IGruposTarifaService<GrupoTarifaRegimenArtistasDto> GrupoTarifaRegimenArtistasService { get => _grupoTarifaRegimenArtistasService; set => _grupoTarifaRegimenArtistasService = value; }
        public IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto> GrupoTarifaRegimenEmpleadosHogarService { get => _grupoTarifaRegimenEmpleadosHogarService; set => _grupoTarifaRegimenEmpleadosHogarService = value; }
        public IGruposTarifaRegimenMarService GrupoTarifaRegimenMarService { get => _grupoTarifaRegimenMarService; set => _grupoTarifaRegimenMarService = value; }

        #endregion

        #region Crud

        /// <summary>
        /// The entity is read once and its runtime type decides which service builds the clone, so
        /// the subtype services return their own DTO shapes through the GrupoTarifaDto return type.
        /// </summary>
        public override GrupoTarifaDto Clone(int entityId)
        {
            GrupoTarifa oEntity = RepositoryFactory.GetById<GrupoTarifa>(entityId);

            if (oEntity is GrupoTarifaRegimenArtistas)
                return GrupoTarifaRegimenArtistasService.Clone(entityId);
            else if (oEntity is GrupoTarifaRegimenEmpleadosHogar)
                return GrupoTarifaRegimenEmpleadosHogarService.Clone(entityId);
            else if (oEntity is GrupoTarifaRegimenMar)
                return GrupoTarifaRegimenMarService.Clone(entityId);
            else
            {
                // The arguments given to the factory do not last: the next line copies the source
                // values over them and Anyo is set again afterwards.
                GrupoTarifa cloneEntity = GrupoTarifaFactory.CreateGrupoTarifa(1, 1);
                cloneEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(cloneEntity, oEntity, true);
                // The clone goes one year past the newest group of the same regimen. If that
                // newest year is N, the clone gets N + 1. If the regimen has no groups, GetMaxAnyo
                // returns the current year and the clone gets the following year.
                cloneEntity.Anyo = GetMaxAnyo(oEntity.Regimen) + 1;

                // Limites is emptied before the copies are appended, so the clone holds only new
                // limit entities from CreateLimite and none of the source's instances.
                cloneEntity.Limites.Clear();
                CloneList(oEntity.Limites, GrupoTarifaFactory.CreateLimite, cloneEntity.AddLimiteGrupoTarifa);

                return cloneEntity.ProjectedAs<GrupoTarifaDto>(TypeAdapter);
            }
        }

        /// <summary>
        /// Only the Mar subtype has its own pre-delete step. Every other type, including artists
        /// and household employees, uses the base behaviour.
        /// </summary>
        public override void BeforeDelete(int entityId)
        {
            GrupoTarifa oEntity = RepositoryFactory.GetById<GrupoTarifa>(entityId);

            if (oEntity is GrupoTarifaRegimenMar)
                GrupoTarifaRegimenMarService.BeforeDelete(entityId);
            else
                base.BeforeDelete(entityId);
        }

    	#endregion

        #region IGrupoTarifaService<GrupoTarifaDto> Members

        public override GrupoTarifa EntityFromDto(GrupoTarifaDto dto)
        {
            GrupoTarifa entity;

            // A new DTO gets a fresh factory entity. Otherwise the stored entity is loaded, so the
            // copied values update it in place.
            if (dto.IsNew)
            {
                entity = GrupoTarifaFactory.CreateGrupoTarifa(1, 1);
            }
            else
            {
                entity = RepositoryFactory.GetById<GrupoTarifa>(dto.Id);
            }

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);

            // Regimen and Limites are resolved after the generic copy so that they end up as
            // repository-loaded entities.
            FillRegimen(entity, dto);

            FillLimites(entity, dto);

            return entity;
        }

        public void FillRegimen(GrupoTarifa entity, IGrupoTarifaDto dto)
        {
            // A null or zero RegimenId leaves the entity's current Regimen untouched instead of
            // clearing it.
            if (dto.RegimenId.GetValueOrDefault() == 0) return;
            entity.Regimen = RepositoryFactory.GetById<Regimen>(dto.RegimenId.GetValueOrDefault());
        }

        public void FillLimites(GrupoTarifa entity, IGrupoTarifaDto dto)
        {
            // The collection is rebuilt from the DTO alone, so limits that are missing from the
            // DTO are dropped, and a null or empty list leaves the group with no limits.
            entity.Limites.Clear();

            if (dto.Limites != null && dto.Limites.Count > 0)
            {
                foreach (LimiteGrupoTarifaDto limiteDto in dto.Limites)
                {
                    LimiteGrupoTarifa limite;

                    if (limiteDto.IsNew)
                    {
                        limite = GrupoTarifaFactory.CreateLimite();
                    }
                    else
                    {
                        // Existing limits are loaded by Id so the DTO values update the persisted
                        // instance and do not create a duplicate.
                        limite = RepositoryFactory.GetById<LimiteGrupoTarifa>(limiteDto.Id);
                    }

                    limite = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(limite, limiteDto);

                    entity.Limites.Add(limite);
                }
            }
        }

        public override GrupoTarifaDto NewDto()
        {
            // The default year is the highest year across all regimens, with no increment. With no
            // groups at all, it is the current year.
            return GrupoTarifaFactory.CreateGrupoTarifa(GetMaxAnyo(null), 1).ProjectedAs<GrupoTarifaDto>(TypeAdapter);
        }

        #endregion

        #region Consultas Propias

        /// <summary>
        /// Devuelve el año máximo creado
        /// </summary>
        /// <returns></returns>
        public int GetMaxAnyo(Regimen regimen)
        {
            IList<GrupoTarifa> allgroups;

            // A null regimen widens the search to every group. Otherwise only groups whose Regimen
            // has the same Id are counted.
            if (regimen == null)
                allgroups = RepositoryFactory.GetAll<GrupoTarifa>().ToList();
            else
                allgroups = RepositoryFactory.GetAllMatching<GrupoTarifa>(new DirectSpecification<GrupoTarifa>(x => x.Regimen != null && x.Regimen.Id == regimen.Id)).ToList();

            // For example, groups with Anyo 2 and 5 give 5, and an empty list falls through to the
            // current year.
            if (allgroups != null && allgroups.Count > 0)
                return allgroups.Max(x => x.Anyo);
            return DateTime.Now.Year;
        }

        protected override bool Validate(GrupoTarifa entity)
        {
            InternalValidationResult validationResult = entity.Validate();
            // A null validation result is treated as invalid.
            return (validationResult != null) && validationResult.IsValid;
        }

        #endregion

        #region Otros queries

        /// <summary>
        /// Devuelve la lista de regimenes
        /// </summary>
        /// <returns>Lista de regimenes</returns>
        public IList<RegimenDto> GetRegimenes()
        {
            return RepositoryFactory.GetAll<Regimen>().ProjectedAsCollection<RegimenDto>(TypeAdapter);
        }

        /// <summary>
        /// Devuelve una lista de los grupos de limites del grupo de tarifa seleccionado
        /// </summary>
        /// <returns>Lista de limites</returns> 
        /// 
        public GrupoTarifaDto FillLimites(GrupoTarifaDto grupoTarifaDto)
        {
            // A null DTO, or a RegimenId of zero or less, is returned unchanged.
            if (grupoTarifaDto == null || grupoTarifaDto?.RegimenId <= 0)
                return grupoTarifaDto;
            else
            {
                // The entity is built from the DTO so that Regimen is resolved. The limits filled
                // from the DTO are then replaced by the factory's set for that regimen's value.
                GrupoTarifa entity = EntityFromDto(grupoTarifaDto);
                entity.Limites = GrupoTarifaFactory.CreateLimites(entity.Regimen.Value);
                return entity.ProjectedAs<GrupoTarifaDto>(TypeAdapter);
            }
        }

        /// <summary>
        /// Obtiene la lista de limites de un grupo de tarifa
        /// </summary>
        /// <param name="idGrupoTarifa"></param>
        /// <returns></returns>
        public IList<LimiteGrupoTarifaDto> GetLimites(Int32 idGrupoTarifa)
        {
            // The query filters groups by Id and flattens their limits, so an unknown Id gives an
            // empty list.
            var data = this.RepositoryFactory.GetAll<GrupoTarifa>().Where(r => r.Id == idGrupoTarifa)
                .SelectMany(r => r.Limites)
                .ToList();

            return data.ProjectedAsCollection<LimiteGrupoTarifaDto>(TypeAdapter);
        }

        public IList<LimiteRegimenArtistasDto> GetLimitesArtistas(Int32 idGrupoTarifa)
        {
            return new List<LimiteRegimenArtistasDto>();
        }

        /// <summary>
        /// Devuelve la lista de los limites del grupo empleados hogar
        /// </summary>
        /// <returns>Lista de limites empleados hogar</returns>
        public IList<LimiteRegimenEmpleadosHogarDto> GetLimitesEmpleadosHogar(Int32 idGrupoTarifa)
        {
            // Household-employee limits are read as their own entity set through their
            // back-reference to the group, and limits without a group are skipped.
            var data = RepositoryFactory.GetAll<LimiteRegimenEmpleadosHogar>()
                .Where(r => r.GrupoTarifa != null && r.GrupoTarifa.Id == idGrupoTarifa)
                .ToList();

            return data == null ? new List<LimiteRegimenEmpleadosHogarDto>() : data.ProjectedAsCollection<LimiteRegimenEmpleadosHogarDto>(TypeAdapter);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The permission names are fixed strings that the base service uses for write and read
        /// checks.
        /// </summary>
        protected override string CrudPermission
        {
            get { return "CrudGruposTarifa"; }
        }

        protected override string ReadPermission { get { return "AccesoGruposTarifa"; } }

        #endregion

    }
}
