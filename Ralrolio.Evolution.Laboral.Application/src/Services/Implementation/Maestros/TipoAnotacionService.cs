/*
 * Application service for TipoAnotacion records, built on BaseService, which does the generic work
 * with the repository factory, type adapter, permissions and duplicate checker. It turns DTOs into
 * entities, builds new and cloned DTOs, and validates a DTO before saving it. It refuses to delete
 * a type while any Anotacion still points at it. EliminarAnotacionAsociadas clears those links, so
 * that a later Delete can pass its check.
 */
using AutoMapper;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class TipoAnotacionService: BaseService<TipoAnotacion, TipoAnotacionDto>, ITipoAnotacionService
    {

        public TipoAnotacionService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// Loads the stored entity and copies its property values onto a fresh instance from the
        /// factory. Only the copy is projected to a DTO, and nothing is saved here.
        /// </summary>
        public override TipoAnotacionDto Clone(int entityId)
        {
            TipoAnotacion model = this.RepositoryFactory.GetById<TipoAnotacion>(entityId);
            TipoAnotacion cloneModel = TipoAnotacionFactory.CreateTipoAnotacion();


            cloneModel = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<TipoAnotacion, TipoAnotacion>(cloneModel, model, true);


            return cloneModel.ProjectedAs<TipoAnotacionDto>(this.TypeAdapter);
        }

        public override TipoAnotacion EntityFromDto(TipoAnotacionDto dto)
        {
             TipoAnotacion item;

            if (dto.IsNew)
            {
                item = TipoAnotacionFactory.CreateTipoAnotacion();
            }
            else
            {
                item = this.RepositoryFactory.GetById<TipoAnotacion>(dto.Id);
            }
            item.Nombre = dto.Nombre;
            // Codigo is taken only when creating; for an existing record it stays as stored, and
            // only Nombre is overwritten from the DTO.
            if (dto.IsNew)
            {
                item.Codigo = dto.Codigo;
            }                       return item;
        }

        public override TipoAnotacionDto SaveOrUpdate(TipoAnotacionDto dtoObject)
        {
            // An invalid DTO never reaches base.SaveOrUpdate; it throws ValidationException
            // carrying dtoObject.Error.
            if (dtoObject.IsValid)
                return base.SaveOrUpdate(dtoObject);
            else
                throw new ValidationException(dtoObject.Error);
        }



        public override void Delete(int entityId)
        {
            // This check must run before base.Delete. If any Anotacion references entityId,
            // ReferenceConstraintException is thrown and nothing is deleted.
            var tipoAnotacion = this.RepositoryFactory.GetAll<Anotacion>().Any(x => x.TipoAnotacion != null && x.TipoAnotacion.Id == entityId);
            if (tipoAnotacion)
                throw new ReferenceConstraintException(string.Empty);
            base.Delete(entityId);
        }


        public override TipoAnotacionDto NewDto()
        {
            return TipoAnotacionFactory.CreateTipoAnotacion().ProjectedAs<TipoAnotacionDto>(this.TypeAdapter);
        }

        protected override bool Validate(TipoAnotacion entity)
        {
            // Validation is decided wholly by the entity's own Validate result.
            return entity.Validate().IsValid;
        }


        protected override string CrudPermission { get { return "CrudTipoAnotacion".ToString(); } }

        protected override string ReadPermission { get { return "AccesoTipoAnotacion".ToString(); } }

        /// <summary>
        /// Detaches rather than removes: each Anotacion that points at this type gets a null
        /// TipoAnotacion and is saved. A null DTO or one with IsNew set does nothing.
        /// </summary>
        public void EliminarAnotacionAsociadas(TipoAnotacionDto tipoAnotacion)
        {
            IList<Anotacion> lstAnotaciones;
            if (tipoAnotacion != null && !tipoAnotacion.IsNew)
            {
                lstAnotaciones = this.RepositoryFactory.GetAll<Anotacion>(x => x.TipoAnotacion).Where(x => x.TipoAnotacion != null && x.TipoAnotacion.Id == tipoAnotacion.Id).ToList();
                if (lstAnotaciones != null && lstAnotaciones.Count > 0)
                {
                    foreach (Anotacion item in lstAnotaciones)
                    {
                        item.TipoAnotacion = null;
                        this.RepositoryFactory.SaveOrUpdate(item);
                    }
                }
            }
        }

    }


}
