/*
 * Maps Anotacion records between DTOs and domain entities and saves them through the shared base
 * service. Clone and EntityFromDto both copy scalar values first and then set the four references
 * (EmpresaLaboral, Centro, Trabajador, TipoAnotacion) separately. CrudPermission and
 * ReadPermission supply permission names taken from PermisosMaestros, and Validate reports only
 * pass or fail. LimpiarLineasVacias deletes stored entries that have been left empty.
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
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

    public class AnotacionService : BaseService<Anotacion, AnotacionDto>, IAnotacionService
    {
        public AnotacionService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker):base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker){}

        #region Clone
        /// <summary>
        /// The stored annotation only supplies values, which are copied onto a new factory
        /// instance, so the returned DTO is a separate object from the stored record and nothing is
        /// saved here. The references are assigned after the value copy, so the copy points at the
        /// same EmpresaLaboral, Centro, Trabajador and TipoAnotacion objects as the source.
        /// </summary>
        public override AnotacionDto Clone(int entityId)
        {
            var defaultValues = base.RepositoryFactory.GetById<Anotacion>(entityId);

            var entity = AnotacionFactory.CreateAnotacion();

            entity = entity.CopyPropertyValuesFromDto(defaultValues, true);

            /* Aquí se pueden realizar todas las asignaciones que sean necesarias. */
            entity.EmpresaLaboral = defaultValues.EmpresaLaboral;
            entity.Centro = defaultValues.Centro;
            entity.Trabajador = defaultValues.Trabajador;
            entity.TipoAnotacion = defaultValues.TipoAnotacion;
            return entity.ProjectedAs<AnotacionDto>(this.TypeAdapter);
        }
        #endregion

        #region EntityFromDto
        /// <summary>
        /// A new DTO starts from a factory instance and an existing one from the stored entity
        /// loaded by Id, so updates land on the persisted object. Each CopyReference call finds its
        /// property by the name string, which must match a property on both Anotacion and
        /// AnotacionDto.
        /// </summary>
        public override Anotacion EntityFromDto(AnotacionDto dto)
        {
            var entity = dto.IsNew ? AnotacionFactory.CreateAnotacion() : this.RepositoryFactory.GetById<Anotacion>(dto.Id);

            entity = entity.CopyPropertyValuesFromDto(dto, false);
            entity.EmpresaLaboral = this.CopyReference<Anotacion, AnotacionDto, EmpresaLaboral>(entity, dto, "EmpresaLaboral");
            entity.Centro = this.CopyReference<Anotacion, AnotacionDto, Centro>(entity, dto, "Centro");
            entity.Trabajador = this.CopyReference<Anotacion, AnotacionDto, Trabajador>(entity, dto, "Trabajador");
            entity.TipoAnotacion = this.CopyReference<Anotacion, AnotacionDto, TipoAnotacion>(entity, dto, "TipoAnotacion");

            return entity;
        }
        #endregion

        #region SaveOrUpdate
        public override AnotacionDto SaveOrUpdate(AnotacionDto dtoObject)
        {
            return base.SaveOrUpdate(dtoObject);
        }
        #endregion

        #region NewDto

        public override AnotacionDto NewDto()
        {
            return AnotacionFactory.CreateAnotacion().ProjectedAs<AnotacionDto>(this.TypeAdapter);
        }
        #endregion
        
        #region GetAll

        public override IList<AnotacionDto> GetAll()
        {
            return this.RepositoryFactory.GetAll<Anotacion>()
                .ProjectedAsCollection<Anotacion, AnotacionDto>()
                .ToList();        

        }
        #endregion
        
        #region Validate
        /// <summary>
        /// Only the IsValid flag is returned, so the individual validation messages go no further
        /// than this method.
        /// </summary>
        protected override bool Validate(Anotacion entity)
        {
            var validation = entity.Validate();
            return validation.IsValid;
        }
        #endregion

        #region CrudPermission
        /// <summary>
        /// The permission strings are the PermisosMaestros member names produced by ToString, so
        /// renaming a member changes the permission string.
        /// </summary>
        protected override string CrudPermission { get { return PermisosMaestros.CrudAnotacion.ToString(); } }
        #endregion

        #region ReadPermission
        protected override string ReadPermission { get { return PermisosMaestros.AccesoAnotacion.ToString(); } }
        #endregion
        
        /// <summary>
        /// Deletes each stored annotation whose DTO reports IsEmpty and skips new empty entries,
        /// which have no stored row. A null or empty list does nothing. The list itself is left
        /// unchanged, so the caller still holds entries whose rows are now deleted.
        /// </summary>
        public void LimpiarLineasVacias(IList<AnotacionDto> anotaciones)
        {
            if (anotaciones != null && anotaciones.Count > 0)
            {
                foreach (var anotacion in anotaciones)
                {
                    if (anotacion.IsEmpty && !anotacion.IsNew)
                        this.RepositoryFactory.Delete<Anotacion>(anotacion.Id);
                }
            }
        }
    }
}
