/*
 * Generic layer over RemoteBaseService for entities tied to an Empresa. The constraints require
 * TEntity to implement IEntityWithEmpresa and TDto to implement IDtoWithEmpresa with a
 * parameterless constructor. Each IConcreteEmpresaService member is a single pass-through to the
 * inherited Invoke, so callers see whatever Invoke returns or throws.
 */
namespace Ralrolio.Evolution.Application.Services.Remotes.Empresas
{
	#region Usings
	
	using Ralrolio.Core.Application.Interfaces;
	using Ralrolio.Core.Application.Dto.Base;
	using Ralrolio.Core.Domain.Entities;
	using Ralrolio.Evolution.Application.Dto.Empresas;
	using Ralrolio.Evolution.Application.Services.Interfaces;
	using Ralrolio.Evolution.WCF.Client;
	using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;

    #endregion Usings

    public class RemoteConcreteEmpresaService<TEntity, TDto, TListDto, TService> : RemoteBaseService<TEntity, TDto, TListDto, TService>, IConcreteEmpresaService<TEntity, TDto>
		where TEntity : Entity, IEntityWithEmpresa
		where TDto : BaseDto, IDtoWithEmpresa, new() 
        where TListDto : BaseDto, new()
    {
		public RemoteConcreteEmpresaService(IConfigurationProvider configurationProvider) : base(configurationProvider) { }

		public int GetConcreteEmpresaId(int baseEmpresaId)
		{
			// The explicit type arguments make the lambda receive an
			// IConcreteEmpresaService<TEntity, TDto>, because TService has no constraint that
			// would expose these members, and they fix the result type to int.
			return Invoke<IConcreteEmpresaService<TEntity, TDto>, int>(p => p.GetConcreteEmpresaId(baseEmpresaId));
		}
		
		public TDto GetEmpresa(int baseEmpresaId)
		{
			return Invoke<IConcreteEmpresaService<TEntity, TDto>, TDto>(p => p.GetEmpresa(baseEmpresaId));
		}
		
		public TEntity GetEmpresa(int id, int baseEmpresaId)
		{
			// This overload returns the entity itself, while the one-argument overload returns a
			// TDto.
			return Invoke<IConcreteEmpresaService<TEntity, TDto>, TEntity>(p => p.GetEmpresa(id, baseEmpresaId));
		}

    }
}
