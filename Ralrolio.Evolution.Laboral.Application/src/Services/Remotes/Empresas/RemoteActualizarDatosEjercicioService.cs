/*
 * Forwards the yearly calendar copy of IActualizarDatosEjercicioService through the Invoke
 * inherited from InvokationService, a base that, unlike the other remote services here, takes no
 * entity or DTO type arguments.
 */
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.WCF.Client;
using System.ServiceModel;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Empresas
{
    public class RemoteActualizarDatosEjercicioService : InvokationService, IActualizarDatosEjercicioService
    {
        public RemoteActualizarDatosEjercicioService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// sobreescribir is passed on explicitly, so the callee never applies a default of its own.
        /// </summary>
        public bool CopiarCalendariosParaAnyo(int anyoOrigen, int anyoDestino, bool sobreescribir = false)
        {
            return Invoke<IActualizarDatosEjercicioService, bool>(p => p.CopiarCalendariosParaAnyo(anyoOrigen,anyoDestino, sobreescribir));
        }
    }
}
