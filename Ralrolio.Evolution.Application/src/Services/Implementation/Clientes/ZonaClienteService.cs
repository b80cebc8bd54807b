/*
 * Application service for ZonaCliente entities, layered on BaseService. EntityFromDto and Clone
 * build entities through ZonaClienteFactory or load them by id, copy values across and re-attach
 * the Empresa loaded from the repository. Validate runs ZonaClienteValidator. The service also
 * lists a company's zones and reports whether any ClienteDatos refer to a zone.
 */
namespace Ralrolio.Evolution.Application.Services.Implementation.Clientes
{
    using System;
    using System.Collections.Generic;
    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Domain;
    using Ralrolio.Evolution.Application.Dto.Clientes;
    using Ralrolio.Evolution.Domain.Entities.Clientes;
    using Ralrolio.Evolution.Application.Services.Interfaces.Clientes;

    using System.Linq;
    using Ralrolio.Core.Domain.Specification;
	using Ralrolio.Evolution.Application.Dto.Empresas;
	using Ralrolio.Evolution.Domain.Entities.Empresas;
	using Ralrolio.Evolution.Domain.Factories.Clientes;
	using Ralrolio.Evolution.Domain.Validation;	
	
	
    /// <summary>
    /// Type <c>ZonaClienteService</c> is the class which implements the Application Service methods for manipulate the Entity
    /// </summary>
    public class ZonaClienteService : BaseService<ZonaCliente, ZonaClienteDto>, IZonaClienteService
    {
	    /// <summary>
        /// Constructor of the class <see cref="T:Ralrolio.Evolution.Application.Services.Implementation.Clientes.ZonaClienteService"/>.
        /// </summary>
        /// <param name="repositoryFactory"> The repository factory.</param>
        /// <param name="typeAdapter"> The type adapter.</param>
        /// <param name="authorizationManager"> The authorization manager.</param>
        /// <param name="duplicateChecker"> The duplicate checker.</param>
		public ZonaClienteService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
		    // The string-keyed repository factory is not handed to the base constructor, so it is
		    // kept in a private property.
		    this.RepositoryFactoryString = repositoryFactoryString;
        }
		
		  /// <summary>
		  /// Counts ClienteDatos whose Zona.Id equals dto.Id and returns true when the count is
		  /// above zero. For example, two client records in zone 5 give a count of 2 and the result
		  /// true.
		  /// </summary>
		  public bool TieneReferenciasAsociadas(ZonaClienteDto dto)
        {
            bool respuesta = false;
			respuesta = RepositoryFactory
                .GetAll<ClienteDatos>()
                .Where(c => c.Zona.Id == dto.Id)
                .Count() > 0;
            return respuesta;
        }
		
         /// <summary>
         /// Materialises the zones whose Empresa.Id matches the given company and projects each one
         /// to a ZonaClienteDto through TypeAdapter.
         /// </summary>
         public IList<ZonaClienteDto> GetAllZonaClienteByEmpresa(EmpresaDto empresa)
        {
            var specEmpresa = new DirectSpecification<ZonaCliente>(x => x.Empresa.Id == empresa.Id);

            var o = RepositoryFactory.GetAllMatching(specEmpresa).ToList();
            return o.ProjectedAsCollection<ZonaClienteDto>(TypeAdapter);
        }		

		private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString { get; set; }


        #region Implementacion IBaseService
        /// <summary>
        /// Copies the loaded original into a fresh factory entity, with true as the second
        /// argument. The Empresa is then reloaded by the original's company id, and the copy is
        /// saved, so every call stores a new record.
        /// </summary>
        public override ZonaClienteDto Clone(int entityId)
        {
            var original = RepositoryFactory.GetById<ZonaCliente>(entityId);

            var duplicada = ZonaClienteFactory.CreateZonaCliente();
            duplicada = duplicada.CopyPropertyValuesFromDto(original, true);
			duplicada.Empresa = RepositoryFactory.GetById<Empresa>(original.Empresa.Id);
            RepositoryFactory.SaveOrUpdate(duplicada);

            return duplicada.ProjectedAs<ZonaClienteDto>(TypeAdapter);
        }

        /// <summary>
        /// A new DTO fills a factory entity, and an existing DTO overwrites the stored entity with
        /// dto.Id. Empresa is always reloaded by dto.Empresa.Id, so dto.Empresa must not be null.
        /// </summary>
        public override ZonaCliente EntityFromDto(ZonaClienteDto dto)
        {
            ZonaCliente entity;

            if (dto.IsNew)
            {
                entity = ZonaClienteFactory.CreateZonaCliente();
            }
            else
            {
                entity = RepositoryFactory.GetById<ZonaCliente>(dto.Id);
            }

            entity = entity.CopyPropertyValuesFromDto(dto, false);
			entity.Empresa = RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);

            return entity;
        }

        public override ZonaClienteDto NewDto()
        {
            return ZonaClienteFactory.CreateZonaCliente().ProjectedAs<ZonaClienteDto>(TypeAdapter);
        }


        /// <summary>
        /// A null validation result counts as invalid, just like a result whose IsValid is false.
        /// </summary>
        protected override bool Validate(ZonaCliente entity)
        {
            var validator = new ZonaClienteValidator();
            var validationResult = validator.Validate(entity);
            return validationResult != null && validationResult.IsValid;
        }		
        #endregion

    }
}
