using System.Collections.Generic;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Services.Interfaces.Clientes;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Factories.Clientes;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Application.Services.Implementation.Clientes
{
    /// <summary>
    /// Application service for customer identity-document types: listing, cloning, creating and
    /// validating them through the shared base service.
    /// </summary>
    public class TipoDocumentoService : BaseService<TipoDocumento, TipoDocumentoDto>,
        ITipoDocumentoService, ITransientDependency, IDbContextScoped
    {
        public TipoDocumentoService(
            IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker,
            IRepositoryFactoryWithTypeId<string> repositoryFactoryString
        )
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            RepositoryFactoryString = repositoryFactoryString;
        }

        public IList<TipoDocumentoDto> GetAllTiposDocumento()
        {
            return RepositoryFactory.GetAll<TipoDocumento>().ProjectedAsCollection<TipoDocumento, TipoDocumentoDto>();
        }

        /// <summary>
        /// Repository factory for entities keyed by string ids, kept next to the int-keyed one from
        /// the base class.
        /// </summary>
        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString { get; set; }

        /// <summary>
        /// Clona
        /// </summary>
        /// <param name="entityId">id de la entidad a clonar</param>
        /// <returns>nueva entidad clonada</returns>
        public override TipoDocumentoDto Clone(int entityId)
        {
            //Obtiene de BD la entidad a clonar
            var entity = RepositoryFactory.GetById<TipoDocumento>(entityId);
            //Crea una entidad nueva
            var newTipoDocumento = TipoDocumentoFactory.CreateTipoDocumento();
            //Copia las propiedades de la entidad obtenida a la nueva entidad
            newTipoDocumento = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(newTipoDocumento, entity, true);
            //Guada la entidad nueva
            RepositoryFactory.SaveOrUpdate(newTipoDocumento);
            //retorna el dto proyectado de la entidad clonada
            return newTipoDocumento.ProjectedAs<TipoDocumentoDto>(TypeAdapter);
        }


        /// <summary>
        /// Retorna una istancia de TipoDocumento a partir del dto pasado
        /// </summary>
        /// <param name="dto">dto</param>
        /// <returns>retorna la entidad</returns>
        public override TipoDocumento EntityFromDto(TipoDocumentoDto dto)
        {
            TipoDocumento TipoDocumento;

            //Obtiene la entidad de la BD
            if (dto.IsNew) TipoDocumento = TipoDocumentoFactory.CreateTipoDocumento();
            else TipoDocumento = RepositoryFactory.GetById<TipoDocumento>(dto.Id);

            //convierte el dto en la entidad obtenida de la BD (sin proyectar) 
            TipoDocumento = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(TipoDocumento, dto, false);

            // Retorna la entidad 
            return TipoDocumento;
        }


        /// <summary>
        /// Crea nueva instancia de TipoDocumentoDto y lo retorna (Using factories)
        /// </summary>
        /// <returns></returns>
        public override TipoDocumentoDto NewDto()
        {
            // The factory's defaults define what a blank form shows, so new DTOs and new entities
            // from EntityFromDto start from the same state.
            var TipoDocumento = TipoDocumentoFactory.CreateTipoDocumento();
            return TipoDocumento.ProjectedAs<TipoDocumentoDto>(TypeAdapter);
        }

        /// <summary>
        /// Valida la entidad
        /// </summary>
        /// <param name="entity">Entidad a validar</param>
        /// <returns></returns>
        protected override bool Validate(TipoDocumento entity)
        {
            var validator = new TipoDocumentoValidation().Validate(entity);
            // A null validation result is treated as invalid, not as passing.
            return validator != null && validator.IsValid;
        }
    }
}
