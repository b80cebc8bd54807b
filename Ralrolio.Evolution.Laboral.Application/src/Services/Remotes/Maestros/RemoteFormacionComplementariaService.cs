/*
 * Implements IFormacionComplementariaService on RemoteBaseService for the FormacionComplementaria
 * entity. It adds one forwarding member and inherits the rest.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteFormacionComplementariaService : RemoteBaseService<FormacionComplementaria, FormacionComplementariaDto, IFormacionComplementariaService>, IFormacionComplementariaService
    {
        //--- constructors region ---

        public RemoteFormacionComplementariaService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// Uses the void Invoke overload, so nothing comes back to the caller; entityId is captured
        /// by the lambda and forwarded unchanged.
        /// </summary>
        public void BorrarFormacionComplementariaTrabajador(int entityId) { Invoke<IFormacionComplementariaService>(p => p.BorrarFormacionComplementariaTrabajador(entityId)); }
    }
}
