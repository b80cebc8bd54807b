/*
 * Turns shipping-method DTOs into entities and back, binding each one to a company that is always
 * reloaded from the repository by id. New instances come only from the factory, given a company,
 * so the base parameterless NewDto is blocked in favour of the company overload. Clone saves the
 * copy right away. The company lookup also returns shipping methods that belong to no company.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.Validation;


using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Application.Dto;

using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Compras;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Ventas;

namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion.Ventas
{
	public class ViaEnvioService : BaseService<ViaEnvio, ViaEnvioDto>, IViaEnvioService 
	{
		public ViaEnvioService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
			Core.Application.Authorization.Interfaces.IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker,
            IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
			: base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
		{
            RepositoryFactoryString = repositoryFactoryString; 
		}

        private IRepositoryFactoryWithTypeId<string> repositoryFactoryString; 
        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString
        {
            get { return repositoryFactoryString; }
            set { repositoryFactoryString = value; }
        }

		/// <summary>
		/// Copies the stored shipping method's values onto a new factory-built one, then rebinds
		/// the company by id and saves it. The clone already exists in the repository when its DTO
		/// is returned. The source must have a company, since its id is read.
		/// </summary>
		public override ViaEnvioDto Clone(int entityId)
		{
			var entity = RepositoryFactory.GetById<ViaEnvio>(entityId);

			var newViaEnvio = ViaEnvioFactory.CreateViaEnvio(entity.Empresa);
			newViaEnvio = newViaEnvio.CopyPropertyValuesFromDto<ViaEnvio, ViaEnvio>(entity, true);
            newViaEnvio.Empresa = RepositoryFactory.GetById<Empresa>(entity.Empresa.Id); 
			
			RepositoryFactory.SaveOrUpdate(newViaEnvio);

			return newViaEnvio.ProjectedAs<ViaEnvioDto>(TypeAdapter);
		}

		public override ViaEnvio EntityFromDto(ViaEnvioDto dto)
		{
			ViaEnvio viaEnvio;
			
			// The DTO must carry a company. It is loaded before branching, so new and existing
			// entities both get the repository's company instance rather than the DTO's.
			var empresa = RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);

			if(dto.IsNew)
				viaEnvio = ViaEnvioFactory.CreateViaEnvio(empresa);
			else {
				viaEnvio = RepositoryFactory.GetById<ViaEnvio>(dto.Id);
				viaEnvio.Empresa = empresa;
			}

			viaEnvio = viaEnvio.CopyPropertyValuesFromDto(dto);

			return viaEnvio;
		}

		public override ViaEnvioDto NewDto()
		{
			// A shipping method always needs a company at creation, so callers must use the
			// overload below.
			throw new InvalidOperationException("Should call to NewDto(EmpresaDto selectedEmpresa)");
		}

		public ViaEnvioDto NewDto(EmpresaDto selectedEmpresa)
		{
			var empresa = RepositoryFactory.GetById<Empresa>(selectedEmpresa.Id);

			return ViaEnvioFactory.CreateViaEnvio(empresa).ProjectedAs<ViaEnvioDto>(TypeAdapter);
		}

		protected override bool Validate(ViaEnvio entity)
		{
			InternalAbstractValidator<ViaEnvio> Validator = new ViaEnvioValidator();
			var valResult = Validator.Validate(entity);
			// A null validation result counts as invalid, not as passing.
			return (valResult != null) && valResult.IsValid;
		}

		public IList<ViaEnvioDto> GetAllViasEnvioByEmpresa(EmpresaDto Empresa)
		{
			// Matches the given company's shipping methods plus shared ones with no company.
			var spec = new DirectSpecification<ViaEnvio>(x => x.Empresa.Id == Empresa.Id || x.Empresa == null);
			return RepositoryFactory.GetAllMatching(spec).ProjectedAsCollection<ViaEnvio, ViaEnvioDto>(TypeAdapter);
		}
	}
}
