namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    using System;
    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Domain;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

    using Ralrolio.Core.Domain.Specification;
	using Ralrolio.Evolution.Application.Dto.Maestros;
	using Ralrolio.Evolution.Domain.Factories.Maestros;
	using Ralrolio.Evolution.Domain.Validation;
	
	
    /// <summary>
    /// Type <c>TipoNumeroService</c> is the class which implements the Application Service methods for manipulate the Entity
    /// </summary>
    public class TipoNumeroService : BaseService<TipoNumero, TipoNumeroDto>, ITipoNumeroService
    {
	    /// <summary>
        /// Constructor of the class <see cref="T:Ralrolio.Evolution.Application.Services.Implementation.Maestros.TipoNumeroService"/>.
        /// </summary>
        /// <param name="repositoryFactory"> The repository factory.</param>
        /// <param name="typeAdapter"> The type adapter.</param>
        /// <param name="authorizationManager"> The authorization manager.</param>
        /// <param name="duplicateChecker"> The duplicate checker.</param>
		public TipoNumeroService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }
		

        #region Implementacion IBaseService
        /// <summary>
        /// Builds a copy of the stored number type from a factory-created entity and returns it as
        /// a dto. No SaveOrUpdate call is made here.
        /// </summary>
        public override TipoNumeroDto Clone(int entityId)
        {
            var original = RepositoryFactory.GetById<TipoNumero>(entityId);

            var duplicada = TipoNumeroFactory.CreateTipoNumero();
            duplicada = duplicada.CopyPropertyValuesFromDto(original, true);
            return duplicada.ProjectedAs<TipoNumeroDto>(TypeAdapter);
        }

        /// <summary>
        /// A new dto starts from a fresh factory entity. Any other dto loads the stored record by
        /// Id before its values are copied over.
        /// </summary>
        public override TipoNumero EntityFromDto(TipoNumeroDto dto)
        {
            TipoNumero entity;

            if (dto.IsNew)
            {
                entity = TipoNumeroFactory.CreateTipoNumero();
            }
            else
            {
                entity = RepositoryFactory.GetById<TipoNumero>(dto.Id);
            }

            // Values are copied with false as the second argument, unlike the call in
            // Clone.
            entity = entity.CopyPropertyValuesFromDto(dto, false);
            return entity;
        }

        /// <summary>
        /// Projects a freshly created entity, so the dto starts with whatever values the factory
        /// sets.
        /// </summary>
        public override TipoNumeroDto NewDto()
        {
            TipoNumero dto = TipoNumeroFactory.CreateTipoNumero();
            return dto.ProjectedAs<TipoNumeroDto>(TypeAdapter);
        }


        protected override bool Validate(TipoNumero entity)
        {
            return true;
        }		
        #endregion

    }
}
