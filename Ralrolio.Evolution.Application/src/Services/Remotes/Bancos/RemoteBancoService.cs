/*
 * Serves IBancoService for Banco entities and BancoDto through RemoteBaseService, adding no
 * members of its own, so the base class satisfies the whole contract.
 */
namespace Ralrolio.Evolution.Application.Services.Remotes.Bancos
{
    using Ralrolio.Core.Application.Interfaces;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Evolution.Application.Dto.Bancos;
    using Ralrolio.Evolution.Application.Services.Interfaces.Bancos;
    using Ralrolio.Evolution.Domain.Entities.Bancos;
    using Ralrolio.Evolution.WCF.Client;

    public class RemoteBancoService : RemoteBaseService<Banco, BancoDto, IBancoService>, IBancoService, ITransientDependency
	{
		/// <summary>
		/// The configuration provider goes straight to the base constructor, and this class keeps
		/// no state of its own.
		/// </summary>
		public RemoteBancoService(IConfigurationProvider configurationProvider) : base(configurationProvider) { }
	}
}
