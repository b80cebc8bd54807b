/*
 * Maintains placement agencies (Codigo and Descripcion) on top of the generic BaseService, adding
 * agency-specific DTO mapping, cloning and deletion rules. Agencies are referenced by
 * DatosIdentificacion records, so Delete refuses while any such record points at the agency.
 * DesasignarYBorrarAgencia gives callers a second path that first clears those references and then
 * deletes. The two permission properties supply the names the base class works with for write and
 * read access.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class AgenciaColocacionService : BaseService<AgenciaColocacion, AgenciaColocacionDto>, IAgenciaColocacionService
    {
        public AgenciaColocacionService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
        : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {

        }

        /// <summary>
        /// Builds a fresh DTO from the stored agency, copying only Codigo and Descripcion; every
        /// other DTO member keeps whatever the DTO constructor gives it.
        /// </summary>
        public override AgenciaColocacionDto Clone(int entityId)
        {
            var dto = new AgenciaColocacionDto();
            var entidad = this.RepositoryFactory.GetById<AgenciaColocacion>(entityId);

            dto.Codigo = entidad.Codigo;
            dto.Descripcion = entidad.Descripcion;
            return dto;
        }

        /// <summary>
        /// A new DTO yields a new entity, and an existing one loads the persisted entity by dto.Id,
        /// so edits change the tracked instance.
        /// </summary>
        public override AgenciaColocacion EntityFromDto(AgenciaColocacionDto dto)
        {
            AgenciaColocacion entity;
            if (dto.IsNew)
            {
                entity = new AgenciaColocacion();
            }
            else
            {
                entity = this.RepositoryFactory.GetById<AgenciaColocacion>(dto.Id);
                entity.Codigo = dto.Codigo;
                entity.Descripcion = dto.Descripcion;
            }

            // Whichever branch picked the entity, Codigo and Descripcion end up equal to the DTO's
            // values.
            entity.Codigo = dto.Codigo;
            entity.Descripcion = dto.Descripcion;
            return entity;
        }

        public override AgenciaColocacionDto NewDto()
        {
            var dto = new AgenciaColocacionDto();
            return dto;
        }



        /// <summary>
        /// Deletion is blocked while any DatosIdentificacion still references this agency; the
        /// translated label becomes the exception message.
        /// </summary>
        public override void Delete(int entityId)
        {
            if (this.IsAgenciaAssigned(entityId))
            {
                throw new ReferenceConstraintException(ResourceProviderFactory.TranslateLabel("DeseaEliminarLaAgenciaColocacion"));
            }

            base.Delete(entityId);
        }


        public bool IsAgenciaAssigned(int entityId)
        {
            // The null check skips records with no agency, so records without one never count as a
            // match.
            return this.RepositoryFactory.GetAll<DatosIdentificacion>()
                .Any(x => x.AgenciaColocacion != null && x.AgenciaColocacion.Id == entityId);
        }

        public void DesasignarYBorrarAgencia(int entityId)
        {
            // ToList materializes the matches before any of them is changed, so the loop does not
            // modify records while the query is still reading them.
            var asignadas = this.RepositoryFactory.GetAll<DatosIdentificacion>()
                .Where(x => x.AgenciaColocacion != null && x.AgenciaColocacion.Id == entityId).ToList();

            foreach(var af in asignadas)
            {
                // Each reference is cleared and saved before the agency is deleted, so no
                // DatosIdentificacion is left pointing at a removed agency.
                af.AgenciaColocacion = null;
                this.RepositoryFactory.SaveOrUpdate(af);
            }

            // Calls base.Delete directly, bypassing this class's Delete override and its
            // assignment check.
            base.Delete(entityId);
            
        }



        #region Overrides
        protected override string CrudPermission
        {
            get
            {
                return "CrudAgenciasColocacion";
            }
        }

        protected override string ReadPermission
        {
            get
            {
                return "AccesoAgenciasColocacion";
            }
        }
        #endregion
    }
}
