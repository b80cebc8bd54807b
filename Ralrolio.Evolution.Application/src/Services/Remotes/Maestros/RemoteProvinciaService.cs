/*
 * Serves IProvinciaService on the four-argument RemoteBaseService, which also takes
 * ProvinciaListDto. It adds one member that forwards its call through the inherited Invoke.
 */
namespace Ralrolio.Evolution.Application.Services.Remotes.Maestros
{
	using System.Collections.Generic;
	
	
	using Ralrolio.Core.Application.Interfaces;
	using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
	using Ralrolio.Evolution.Application.Dto.Maestros;
	using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
	using Ralrolio.Evolution.Domain.Entities.Maestros;
	using Ralrolio.Evolution.WCF.Client;
	
	public class RemoteProvinciaService  : RemoteBaseService<Provincia, ProvinciaDto, ProvinciaListDto, IProvinciaService>, IProvinciaService, ITransientDependency
	{
		public RemoteProvinciaService(IConfigurationProvider configurationProvider) : base(configurationProvider) { }

		/// <summary>
		/// Takes no arguments. Whether each province arrives with its towns filled in depends on
		/// the invoked implementation.
		/// </summary>
		public IList<ProvinciaDto> GetAllWithPoblaciones()
		{
			return Invoke(p => p.GetAllWithPoblaciones());
		}
	}
}
