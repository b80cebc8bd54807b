/*
 * Client for the network-system authorisation service. Void operations use the
 * single-type-argument Invoke, value-returning ones use Invoke<IAutorizadoSistemaRedService,
 * TResult>, and each passes its arguments straight into the lambda.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Empresas
{
    public class RemoteAutorizadoSistemaRedService : RemoteBaseService<AutorizadoSistemaRed, AutorizadoSistemaRedDto, IAutorizadoSistemaRedService>, IAutorizadoSistemaRedService
    {
        public RemoteAutorizadoSistemaRedService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// Takes no arguments, so the choice of which authorised entry goes to which companies is
        /// made outside this class.
        /// </summary>
        public void AsignarPrimerAutorizadoATodasLasEmpresas()
        {
            Invoke<IAutorizadoSistemaRedService>(p => p.AsignarPrimerAutorizadoATodasLasEmpresas());
        }

        public void DesasignarAutorizado(int entityId)
        {
            Invoke<IAutorizadoSistemaRedService>(p => p.DesasignarAutorizado(entityId));
        }

        public int GetNumeroDeAutorizados()
        {
            return Invoke<IAutorizadoSistemaRedService, int>(p => p.GetNumeroDeAutorizados());
        }

        /// <summary>
        /// The Red and Siltra lookups are separate calls returning distinct DTO lists; nothing here
        /// merges or caches them.
        /// </summary>
        public IList<TipoEnvioAutorizadoSistemaRedDto> GetTiposEnvioRed()
        {
            return Invoke<IAutorizadoSistemaRedService, IList<TipoEnvioAutorizadoSistemaRedDto>>(p => p.GetTiposEnvioRed());
        }

        public IList<TipoEnvioAutorizadoSistemaSiltraDto> GetTiposEnvioSiltra()
        {
            return Invoke<IAutorizadoSistemaRedService, IList<TipoEnvioAutorizadoSistemaSiltraDto>>(p => p.GetTiposEnvioSiltra());
        }
    }
}
