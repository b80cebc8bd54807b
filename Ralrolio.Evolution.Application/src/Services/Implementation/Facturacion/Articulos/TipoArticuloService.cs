/*
 * Application service for article types that converts between TipoArticulo entities and
 * TipoArticuloDto objects on top of BaseService. A DTO becomes an entity either by creating a
 * fresh one through the factory or by loading the stored one, then copying DTO properties onto it
 * and loading its Empresa from the repository by id. Entities go back to DTOs through the type
 * adapter. Cloning follows the same copy-then-load-Empresa path and saves the copy straight away.
 * The service also lists types per company and reports whether any Articulo still uses a given
 * type.
 */
#region Referencias

using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;

using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;

#endregion

namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion.Articulos
{
	public class TipoArticuloService : BaseService<TipoArticulo, TipoArticuloDto>,
	                                 ITipoArticuloService
	{
		#region Miembros de IService<TipoArticuloDto,TipoArticuloDto>

		private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString { get; set; }

		public TipoArticuloService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
		                         IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker,
		                         IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
			: base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
		{
			this.RepositoryFactoryString = repositoryFactoryString;
		}

		public bool TieneReferenciasAsociadas(TipoArticuloDto dto)
		{
			// True once at least one Articulo has this type's id; the count runs over all
			// articles, not just one company's.
			return RepositoryFactory.GetAll<Articulo>().Count(c => c.Tipo.Id == dto.Id) > 0;
		}

		public IList<TipoArticuloDto> GetAllTipoArticuloByEmpresa(EmpresaDto empresa)
		{
			DirectSpecification<TipoArticulo> spec = new DirectSpecification<TipoArticulo>(x => x.Empresa.Id == empresa.Id);

			return RepositoryFactory.GetAllMatching(spec).ToList().ProjectedAsCollection<TipoArticulo, TipoArticuloDto>(this.TypeAdapter);
		}

		public override TipoArticuloDto Clone(int entityId)
		{
		    TipoArticulo entity = RepositoryFactory.GetById<TipoArticulo>(entityId);
		    TipoArticulo entityClone = TipoArticuloFactory.CreateTipoArticulo();
		    
		    entityClone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entityClone, entity, true);
		    
		    // The copied Empresa is replaced by one loaded by id from the repository before the
		    // clone is saved.
		    entityClone.Empresa = RepositoryFactory.GetById<Empresa>(entity.Empresa.Id);
		    
		    RepositoryFactory.SaveOrUpdate(entityClone);
		    
		    return entityClone.ProjectedAs<TipoArticuloDto>(TypeAdapter);
		}

		public override TipoArticulo EntityFromDto(TipoArticuloDto dto)
		{
			TipoArticulo entity;

			// New DTOs start from the factory's defaults; existing ones load the stored entity so
			// the copied values overwrite it in place.
			if (dto.IsNew)
				entity = TipoArticuloFactory.CreateTipoArticulo();
			else
				entity = RepositoryFactory.GetById<TipoArticulo>(dto.Id);

			entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);
			// dto.Empresa must be set, since its id is looked up to load the Empresa that gets
			// attached.
			entity.Empresa = RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);

			return entity;
		}

		public override TipoArticuloDto NewDto()
		{
			return TipoArticuloFactory.CreateTipoArticulo().ProjectedAs<TipoArticuloDto>(TypeAdapter);
		}

	    protected override bool Validate(TipoArticulo entity)
	    {
	        var validationResult = new TipoArticuloValidator().Validate(entity);
            // A null result from the validator counts as invalid.
            return validationResult != null && validationResult.IsValid;
        }

		#endregion
	}
}
