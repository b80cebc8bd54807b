/*
 * Converts Bonificacion entities to and from DTOs, including their child line collection. It also
 * serves the four lookup lists (BonificacionImporte, BonificacionTipo, ColectivoIncentivado,
 * SituacionAplicacion) whose entries a Bonificacion DTO refers to. EntityFromDto resolves each of
 * those references back to a stored entity by Id, so a DTO only needs to carry a valid Id for
 * them. NewLinea numbers a new line from the highest existing Linea. The permission properties
 * supply the names taken from PermisosMaestros.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Ralrolio.Core;
    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain;
    using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;
    using Ralrolio.Core.Application;
    using Ralrolio.Evolution.Domain.Entities.Authorization;

    public class BonificacionService : BaseService<Bonificacion, BonificacionDto>, IBonificacionService
    {
        public BonificacionService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker):base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker){}

        #region Clone
        /// <summary>
        /// Values from the stored record are copied onto a fresh factory instance. No references or
        /// lines are assigned afterwards, so the DTO holds only what the value copy carries.
        /// </summary>
        public override BonificacionDto Clone(int entityId)
        {
            var defaultValues = base.RepositoryFactory.GetById<Bonificacion>(entityId);

            var entity = BonificacionFactory.CreateBonificacion();

            entity = entity.CopyPropertyValuesFromDto(defaultValues, true);

            return entity.ProjectedAs<BonificacionDto>(this.TypeAdapter);
        }
        #endregion

        #region EntityFromDto
        public override Bonificacion EntityFromDto(BonificacionDto dto)
        {
            var entity = dto.IsNew ? BonificacionFactory.CreateBonificacion() : this.RepositoryFactory.GetById<Bonificacion>(dto.Id);

            entity = entity.CopyPropertyValuesFromDto(dto, false);

            // When the DTO holds a reference, the entity is reloaded from the repository by its
            // Id, so any other fields on the nested DTO are ignored. When the DTO reference is
            // null, the entity's reference is cleared; the inner check only skips the assignment
            // when it is already null.
            if (dto.Tipo != null) entity.Tipo = this.RepositoryFactory.GetById<BonificacionTipo>(dto.Tipo.Id);
            else if (entity.Tipo != null) entity.Tipo = null;
            if (dto.ColectivoIncentivado != null) entity.ColectivoIncentivado = this.RepositoryFactory.GetById<ColectivoIncentivado>(dto.ColectivoIncentivado.Id);
            else if (entity.ColectivoIncentivado != null) entity.ColectivoIncentivado = null;
            if (dto.SituacionAplicacion != null) entity.SituacionAplicacion = this.RepositoryFactory.GetById<SituacionAplicacion>(dto.SituacionAplicacion.Id);
            else if (entity.SituacionAplicacion != null) entity.SituacionAplicacion = null;
            if (dto.PorcentajeImporte != null) entity.PorcentajeImporte = this.RepositoryFactory.GetById<BonificacionImporte>(dto.PorcentajeImporte.Id);
            else if (entity.PorcentajeImporte != null) entity.PorcentajeImporte = null;

            // Brings entity.LineasBonificacion into line with dto.LineasBonificacion through the
            // base helper. The helper receives the factory lambda, called with all-zero arguments,
            // to build new line entities, and AddLineaBonificacion to attach them.
            this.EntitiesFromDtos(entity.LineasBonificacion, dto.LineasBonificacion, () => BonificacionFactory.CreateBonificacionLinea(0, 0, 0, 0d, 0d), entity.AddLineaBonificacion, false);
            return entity;
        }
        #endregion
        
        #region NewDto
        public override BonificacionDto NewDto()
        {
            return BonificacionFactory.CreateBonificacion().ProjectedAs<BonificacionDto>(this.TypeAdapter);
        }
        #endregion
        
        #region Validate
        protected override bool Validate(Bonificacion entity)
        {
            // A null validation result counts as invalid, and only the IsValid flag is returned.
            var validation = new BonificacionValidation().Validate(entity);
            return validation != null && validation.IsValid;
        }
        #endregion

        /// <summary>
        /// Returns every BonificacionImporte row as a DTO. EntityFromDto later reloads the chosen
        /// entry by Id into PorcentajeImporte, and the three methods below do the same for Tipo,
        /// ColectivoIncentivado and SituacionAplicacion.
        /// </summary>
        public IList<BonificacionImporteDto> GetImportesBonificacion()
        {
            return this.RepositoryFactory.GetAll<BonificacionImporte>().ProjectedAsCollection<BonificacionImporte, BonificacionImporteDto>(TypeAdapter);
        }

        public IList<BonificacionTipoDto> GetTiposBonificacion()
        {
            return this.RepositoryFactory.GetAll<BonificacionTipo>().ProjectedAsCollection<BonificacionTipo, BonificacionTipoDto>(TypeAdapter);
        }

        public IList<ColectivoIncentivadoDto> GetColectivosIncentivados()
        {
            return this.RepositoryFactory.GetAll<ColectivoIncentivado>().ProjectedAsCollection<ColectivoIncentivado, ColectivoIncentivadoDto>(TypeAdapter);
        }

        public IList<SituacionAplicacionDto> GetSituacionesAplicacion()
        {
            return this.RepositoryFactory.GetAll<SituacionAplicacion>().ProjectedAsCollection<SituacionAplicacion, SituacionAplicacionDto>(TypeAdapter);
        }
        #region NewLinea
        public BonificacionLineaDto NewLinea(BonificacionDto bonificacion)
        {
                int Maximo = bonificacion.LineasBonificacion.Any() ? bonificacion.LineasBonificacion.Max(x => x.Linea) : 0;
                return BonificacionFactory.CreateBonificacionLinea(codigo:bonificacion.Codigo, numeroLinea:Maximo+1).ProjectedAs<BonificacionLineaDto>();
        }
        #endregion
        
        #region GetAll
        public override IList<BonificacionDto> GetAll()
        {
            // ToList loads all Bonificacion rows into memory before the projection runs.
            var Bonificaciones = this.RepositoryFactory.GetAll<Bonificacion>().ToList();
            return Bonificaciones
                .ProjectedAsCollection<Bonificacion, BonificacionDto>(this.TypeAdapter);
        }
        #endregion
        
        #region CrudPermission
        /// <summary>
        /// As in the read permission below, the string is the PermisosMaestros member name, so
        /// renaming the member changes the permission checked.
        /// </summary>
        protected override string CrudPermission { get { return PermisosMaestros.CrudBonificacionesSeguridadSocial.ToString(); } }
        #endregion

        #region ReadPermission
        protected override string ReadPermission { get { return PermisosMaestros.AccesoBonificacionesSeguridadSocial.ToString(); } }
        #endregion
    }
}
