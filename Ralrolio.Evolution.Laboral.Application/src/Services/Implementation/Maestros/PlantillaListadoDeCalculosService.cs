/*
 * Manages calculation-listing templates and the columns they hold, on top of the generic base
 * service. Cloning copies a template and its columns into new unsaved entities, gives the copy a
 * code from NextCodigoPlantillaFactible and returns it as a DTO. Deleting removes a template's
 * columns before the template. EntityFromDto either creates a template or loads the stored one,
 * copies the header fields and hands column syncing to EntitiesFromDtos, with FillColumna filling
 * each column. Validation failures are raised as exceptions, and access is checked against two
 * PermisosMaestros values.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Exceptions;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using ValidationException = Ralrolio.Core.Domain.Exceptions.ValidationException;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    /// <summary>
    /// Implementación del servicio para la gestión de plantillas de listado de cálculos
    /// </summary>
    public partial class PlantillaListadoDeCalculosService : BaseService<PlantillaListadoDeCalculos, PlantillaListadoDeCalculosDto>, IPlantillaListadoDeCalculosService
    {
        public PlantillaListadoDeCalculosService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// Duplicar
        /// </summary>
        public override PlantillaListadoDeCalculosDto Clone(int entityId)
        {
            var plantillaIn = RepositoryFactory.GetById<PlantillaListadoDeCalculos>(entityId);

            //Creamos uno nuevo, clonando los datos seleccionados
            var plantillaOut = new PlantillaListadoDeCalculos();
            // Copying with isNew set builds a detached copy of the source's values; plantillaOut
            // is reassigned because the replicator returns the entity it filled.
            plantillaOut = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(plantillaOut, plantillaIn, isNew: true);
            //Copiamos las Columnas
            if (plantillaIn.ColumnasPlantilla != null && plantillaIn.ColumnasPlantilla.Count > 0)
            {
                // Each source column becomes a new ColumnaPlantilla attached through AddColumna,
                // so the copy owns its own column objects.
                foreach (var columnaIn in plantillaIn.ColumnasPlantilla)
                {
                    var columnaOut = new ColumnaPlantilla();
                    columnaOut = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(columnaOut, columnaIn, isNew: true);
                    // The Formula is assigned directly, so the cloned column points at the same
                    // Formula entity as the source column.
                    columnaOut.Formula = columnaIn.Formula;
                    plantillaOut.AddColumna(columnaOut);
                }
            }
            // The code copied from the source is overwritten here, so the clone does not carry its
            // original's code.
            plantillaOut.Codigo = NextCodigoPlantillaFactible();

            // Nothing is persisted by Clone; the caller receives a DTO marked as new to edit and
            // save.
            return plantillaOut.ProjectedAs<PlantillaListadoDeCalculosDto>(TypeAdapter);
        }

        /// <summary>
        /// Elimina un objeto Plantilla/ Columnas Plantilla
        /// </summary>
        /// <param name="entityId">identificador de la entidad</param>
        public override void Delete(int entityId)
        {
            // If no template is found, column deletion is skipped but base.Delete is still called
            // with the same id.
            var plantilla = RepositoryFactory.GetById<PlantillaListadoDeCalculos>(entityId);

            //eliminamos las columnas que pudiera tener asociada la plantilla.
            //eliminamos las filas de la tabla Columnas
            if (plantilla != null && plantilla.ColumnasPlantilla != null && plantilla.ColumnasPlantilla.Count > 0)
            {

                // Columns are removed in one range operation before the template itself is deleted
                // by the base call.
                RepositoryFactory.DeleteRange(plantilla.ColumnasPlantilla);

            }

            base.Delete(entityId);
        }

        /// <summary>
        /// Obtiene todos las Plantillas
        /// </summary>
        /// <returns>Lista de plantillas</returns>
        public override IList<PlantillaListadoDeCalculosDto> GetAll()
        {
            // The query is materialized with ToList before projection, so every template is loaded
            // and mapped in memory.
            var entityList = RepositoryFactory.GetAll<PlantillaListadoDeCalculos>().ToList();
            return entityList.ProjectedAsCollection<PlantillaListadoDeCalculos, PlantillaListadoDeCalculosDto>(TypeAdapter);
        }

        /// <summary>
        /// Obtiene la entidad completa a partir del Dto.
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public override PlantillaListadoDeCalculos EntityFromDto(PlantillaListadoDeCalculosDto dto)
        {
            PlantillaListadoDeCalculos entity;
            // New DTOs produce a fresh entity; otherwise the stored entity is loaded and updated
            // in place, keeping its identity.
            if (dto.IsNew)
            {
                entity = new PlantillaListadoDeCalculos();
            }
            else
            {
                entity = RepositoryFactory.GetById<PlantillaListadoDeCalculos>(dto.Id);
            }

            entity.Codigo = dto.Codigo;
            entity.Descripcion = dto.Descripcion;
            entity.TituloListado = dto.TituloListado;

            // EntitiesFromDtos receives the entity's column collection, the DTO columns, a factory
            // for new columns, AddColumna to attach them and FillColumna to copy each DTO's
            // values.
            EntitiesFromDtos(entity.ColumnasPlantilla, dto.ColumnasPlantilla,
                    () => new ColumnaPlantilla(), entity.AddColumna, FillColumna);

            return entity;
        }

        /// <summary>
        /// Rellana los datos de las columnas de la plantilla.
        /// </summary>
        /// <param name="entity">Entidad ColumnaPlantilla </param>
        /// <param name="dto">ColumnaPlantillaDto</param>
        private void FillColumna(ColumnaPlantilla entity, ColumnaPlantillaDto dto)
        {
            // A null DTO leaves the column entity unchanged.
            if (dto != null)
            {
                // When the DTO has no Formula, the column keeps whatever Formula it already had
                // rather than being cleared.
                if (dto.Formula != null)
                {
                    // Only the Id of the DTO formula is used; the full Formula entity is loaded
                    // from the repository.
                    entity.Formula = RepositoryFactory.GetById<Formula>(dto.Formula.Id);
                }

                entity.NombreColumna = dto.NombreColumna;
                // The DTO's Columna value becomes the column's Orden.
                entity.Orden = dto.Columna;
            }
        }

        /// <summary>
        /// Crea un nuevo DTO
        /// </summary>
        /// <returns></returns>
        public override PlantillaListadoDeCalculosDto NewDto()
        {
            // Only Codigo is preset, using the same code source as Clone; every other field keeps
            // its default.
            var parametroDto = new PlantillaListadoDeCalculosDto
            {
                Codigo = NextCodigoPlantillaFactible()
            };

            return parametroDto;
        }

        /// <summary>
        /// Validación de Plantilla
        /// </summary>
        /// <param name="entity">Plantilla</param>
        /// <returns>true/false</returns>
        protected override bool Validate(PlantillaListadoDeCalculos entity)
        {
            // Errors are collected by the entity's own validation and joined into one exception
            // message, so this method returns true or throws, never false.
            var validationResult = entity.Validate();
            if (!validationResult.IsValid) throw new ValidationException(validationResult.GetErrorsAsString());
            return true;
        }

        #region Métodos específicos

		#region Accessos validación

	        /// <summary>
	        /// Create, update and delete access is checked against the name of this
	        /// PermisosMaestros value.
	        /// </summary>
	        protected override string CrudPermission
	        {
	            get
	            {
	                return PermisosMaestros.CrudPlantillaListadoDeCalculos.ToString();
	            }
	        }

	        /// <summary>
	        /// Read access uses a separate permission name, so a user can be allowed to view
	        /// templates without being allowed to change them.
	        /// </summary>
	        protected override string ReadPermission
	        {
	            get
	            {
	                return PermisosMaestros.AccesoPlantillaListadoDeCalculos.ToString();
	            }
	        }

		#endregion

        #endregion
    }
}
