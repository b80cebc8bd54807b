/*
 * Serves ITipoViaService for TipoVia and TipoViaDto on RemoteBaseService. It declares no members,
 * so the base class provides the whole contract.
 */
namespace Ralrolio.Evolution.Application.Services.Remotes.Maestros
{
	#region Usings
	
	using Ralrolio.Core.Application.Interfaces;
	using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
	using Ralrolio.Evolution.Application.Dto.Maestros;
	using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
	using Ralrolio.Evolution.Domain.Entities.Maestros;
	using Ralrolio.Evolution.WCF.Client;
	#endregion Usings
	
	public class RemoteTipoViaService  : RemoteBaseService<TipoVia, TipoViaDto, ITipoViaService>, ITipoViaService, ITransientDependency
	{
		/// <summary>
		/// The configuration provider goes straight to the base constructor, and this class keeps
		/// no state of its own.
		/// </summary>
		public RemoteTipoViaService(IConfigurationProvider configurationProvider) : base(configurationProvider) { }
	}
}
