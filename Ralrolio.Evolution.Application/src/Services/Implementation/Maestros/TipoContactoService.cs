/*
 * Application service for TipoContacto entities, layered on BaseService and following the same
 * pattern as the zone service. EntityFromDto and Clone take a new entity from TipoContactoFactory
 * or a stored one by id, copy values in and set Empresa to the company loaded by id. Another
 * method returns a company's contact types as DTOs. A reference check reports whether any
 * PersonaContactoTercero uses a given type.
 */
namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    using System;
    using System.Collections.Generic;
    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Domain;
    using Ralrolio.Evolution.Application.Dto.Maestros;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

    using System.Linq;
    using Ralrolio.Core.Domain.Specification;
	using Ralrolio.Evolution.Application.Dto.Empresas;
	using Ralrolio.Evolution.Domain.Entities.Empresas;
	using Ralrolio.Evolution.Domain.Validation;
	using Ralrolio.Evolution.Domain.Factories.Maestros;	
	using Ralrolio.Evolution.Domain.Entities.Clientes;
	
	
    /// <summary>
    /// Type <c>TipoContactoService</c> is the class which implements the Application Service methods for manipulate the Entity
    /// </summary>
    public class TipoContactoService : BaseService<TipoContacto, TipoContactoDto>, ITipoContactoService
    {
	    /// <summary>
        /// Constructor of the class <see cref="T:Ralrolio.Evolution.Application.Services.Implementation.Maestros.TipoContactoService"/>.
        /// </summary>
        /// <param name="repositoryFactory"> The repository factory.</param>
        /// <param name="typeAdapter"> The type adapter.</param>
        /// <param name="authorizationManager"> The authorization manager.</param>
        /// <param name="duplicateChecker"> The duplicate checker.</param>
		public TipoContactoService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
		    // The extra string-keyed repository factory is stored here because the base
		    // constructor takes only the first four dependencies.
		    this.RepositoryFactoryString = repositoryFactoryString;
        }
		
		  /// <summary>
		  /// Returns true when at least one PersonaContactoTercero has a TipoContacto whose Id
		  /// equals dto.Id. With none the count is 0 and the result is false.
		  /// </summary>
		  public bool TieneReferenciasAsociadas(TipoContactoDto dto)
        {
            bool respuesta = false;
			respuesta = RepositoryFactory
                .GetAll<PersonaContactoTercero>()
                .Where(c => c.TipoContacto.Id == dto.Id)
                .Count() > 0;
            return respuesta;
        }
		
         /// <summary>
         /// Filters contact types by Empresa.Id through a DirectSpecification, lists them and
         /// projects each one to a TipoContactoDto.
         /// </summary>
         public IList<TipoContactoDto> GetAllTipoContactoByEmpresa(EmpresaDto empresa)
        {
            var specEmpresa = new DirectSpecification<TipoContacto>(x => x.Empresa.Id == empresa.Id);

            var o = RepositoryFactory.GetAllMatching(specEmpresa).ToList();
            return o.ProjectedAsCollection<TipoContactoDto>(TypeAdapter);
        }		

		private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString { get; set; }


        #region Implementacion IBaseService
        /// <summary>
        /// Creates a factory entity and fills it from the original with true as the second
        /// argument. The original's company is reloaded before the copy is saved and returned as a
        /// DTO.
        /// </summary>
        public override TipoContactoDto Clone(int entityId)
        {
            var original = RepositoryFactory.GetById<TipoContacto>(entityId);

            var duplicada = TipoContactoFactory.CreateTipoContacto();
            duplicada = duplicada.CopyPropertyValuesFromDto(original, true);
			duplicada.Empresa = RepositoryFactory.GetById<Empresa>(original.Empresa.Id);
            RepositoryFactory.SaveOrUpdate(duplicada);

            return duplicada.ProjectedAs<TipoContactoDto>(TypeAdapter);
        }

        /// <summary>
        /// For IsNew the entity comes from the factory, otherwise from the repository by dto.Id.
        /// Values are then copied with false, and Empresa is replaced by the stored company with
        /// dto.Empresa.Id, which requires a non-null dto.Empresa.
        /// </summary>
        public override TipoContacto EntityFromDto(TipoContactoDto dto)
        {
            TipoContacto entity;

            if (dto.IsNew)
            {
                entity = TipoContactoFactory.CreateTipoContacto();
            }
            else
            {
                entity = RepositoryFactory.GetById<TipoContacto>(dto.Id);
            }

            entity = entity.CopyPropertyValuesFromDto(dto, false);
			entity.Empresa = RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);

            return entity;
        }

        /// <summary>
        /// The DTO is projected from a factory-made entity that is never saved.
        /// </summary>
        public override TipoContactoDto NewDto()
        {
            return TipoContactoFactory.CreateTipoContacto().ProjectedAs<TipoContactoDto>(TypeAdapter);
        }


        /// <summary>
        /// Every entity passes, because no rules are checked here.
        /// </summary>
        protected override bool Validate(TipoContacto entity)
        {
            return true;
        }		
        #endregion

    }
}
