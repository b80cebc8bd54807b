/*
 * Serves ITipoNumeroService on RemoteBaseService and declares no members. The entity and DTO come
 * from the Empresas namespaces, while the contract comes from Maestros.
 */
namespace Ralrolio.Evolution.Application.Services.Remotes.Maestros
{
	using Ralrolio.Core.Application.Interfaces;
	using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
	using Ralrolio.Evolution.Application.Dto.Empresas;
	using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
	using Ralrolio.Evolution.Domain.Entities.Empresas;
	using Ralrolio.Evolution.WCF.Client;
	
	public class RemoteTipoNumeroService  : RemoteBaseService<TipoNumero, TipoNumeroDto, ITipoNumeroService>, ITipoNumeroService, ITransientDependency
	{
		/// <summary>
		/// The configuration provider goes straight to the base constructor.
		/// </summary>
		public RemoteTipoNumeroService(IConfigurationProvider configurationProvider) : base(configurationProvider) { }
	}
}
