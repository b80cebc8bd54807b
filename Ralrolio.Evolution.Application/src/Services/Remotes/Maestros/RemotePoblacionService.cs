/*
 * Serves IPoblacionService for Poblacion and PoblacionDto on RemoteBaseService. Besides the
 * inherited members it adds one lookup by province, which forwards through Invoke like the other
 * services here.
 */
namespace Ralrolio.Evolution.Application.Services.Remotes.Maestros
{
	#region Usings
	using System.Collections.Generic;
	
	
	using Ralrolio.Core.Application.Interfaces;
	using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
	using Ralrolio.Evolution.Application.Dto.Maestros;
	using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
	using Ralrolio.Evolution.Domain.Entities.Maestros;
	using Ralrolio.Evolution.WCF.Client;
	#endregion Usings
	
	public class RemotePoblacionService  : RemoteBaseService<Poblacion, PoblacionDto, IPoblacionService>, IPoblacionService, ITransientDependency
	{
		public RemotePoblacionService(IConfigurationProvider configurationProvider) : base(configurationProvider) { }

        /// <summary>
        /// The ProvinciaDto is forwarded as it is. Any matching of towns to the province happens in
        /// the invoked implementation, not here.
        /// </summary>
        public IList<PoblacionDto> GetAllByProvincia(ProvinciaDto Provincia)
        {
            return Invoke(p => p.GetAllByProvincia(Provincia));
        }
    }
}
