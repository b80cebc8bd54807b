/*
 * Maintains complementary training entries (Codigo and Descripcion) through the generic
 * BaseService, with its own DTO mapping, listing and deletion rules. Entries are linked to workers
 * through FormacionComplementariaTrabajador records. Delete throws while any such link exists.
 * BorrarFormacionComplementariaTrabajador removes those links without deleting the entry itself,
 * so calling it before Delete lets the deletion pass the check. GetAll projects every entry
 * straight to DTOs.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class FormacionComplementariaService : BaseService<FormacionComplementaria, FormacionComplementariaDto>, IFormacionComplementariaService
    {
        public FormacionComplementariaService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker) 
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {

        }

        /// <summary>
        /// A new DTO produces a new entity, and an existing one loads the persisted entity by Id.
        /// Both then get Codigo and Descripcion from the DTO.
        /// </summary>
        public override FormacionComplementaria EntityFromDto(FormacionComplementariaDto dto)
        {
            FormacionComplementaria entity;
            if (dto.IsNew)
            {
                entity = new FormacionComplementaria();
            }
            else
            {
                entity = this.RepositoryFactory.GetById<FormacionComplementaria>(dto.Id);
            }
            entity.Codigo = dto.Codigo;
            entity.Descripcion = dto.Descripcion;
            return entity;
        }

        public override FormacionComplementariaDto NewDto()
        {
            var dto = new FormacionComplementariaDto();
            return dto;
        }

        /// <summary>
        /// Refuses deletion while any worker link references this entry, throwing a
        /// ReferenceConstraintException with a translated message.
        /// </summary>
        public override void Delete(int entityId)
        {
            if (this.HasAnyFormacionComplementariaTrabajador(entityId))
            {
                throw new ReferenceConstraintException(ResourceProviderFactory.TranslateLabel("DeseaEliminarFormacionComplementaria"));
            }

            base.Delete(entityId);
        }

        private bool HasAnyFormacionComplementariaTrabajador(int entityId)
        {
            // Links with no FormacionComplementaria are skipped by the null check, so they are
            // never counted as references.
            return this.RepositoryFactory.GetAll<FormacionComplementariaTrabajador>()
                .Any(x => x.FormacionComplementaria != null && x.FormacionComplementaria.Id == entityId);
        }

        /// <summary>
        /// Deletes only the worker links for this entry, leaving the entry itself in place. When
        /// there are no matches, nothing is sent to the repository.
        /// </summary>
        public void BorrarFormacionComplementariaTrabajador(int entityId)
        {
            var relaciones = this.RepositoryFactory.GetAll<FormacionComplementariaTrabajador>()
                .Where(x => x.FormacionComplementaria != null && x.FormacionComplementaria.Id == entityId).ToList();

            if (relaciones!=null && relaciones.Count>0)
            {
                this.RepositoryFactory.DeleteRange(relaciones, true);
            }
        }

        /// <summary>
        /// Projects every stored entry to its DTO and materializes the result as a list.
        /// </summary>
        public override IList<FormacionComplementariaDto> GetAll()
        {
            return this.RepositoryFactory.GetAll<FormacionComplementaria>().ProjectedAsCollection<FormacionComplementaria, FormacionComplementariaDto>().ToList();
        }

        #region Overrides
        /// <summary>
        /// Permission name returned to the base class for create, update and delete access on this
        /// catalogue.
        /// </summary>
        protected override string CrudPermission
        {
            get
            {
                return "CrudFormacionComplementaria";
            }
        }

        /// <summary>
        /// Permission name returned to the base class for read access.
        /// </summary>
        protected override string ReadPermission
        {
            get
            {
                return "AccesoFormacionComplementaria";
            }
        }
        #endregion
    }
}
