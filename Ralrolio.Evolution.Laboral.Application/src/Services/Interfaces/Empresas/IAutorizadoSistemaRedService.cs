/*
 * Declares a service over authorized-user DTOs that lists submission types, counts authorized
 * users and assigns or unassigns them to companies.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas
{
    public interface IAutorizadoSistemaRedService : IBaseService<AutorizadoSistemaRedDto>
    {
        IList<TipoEnvioAutorizadoSistemaRedDto> GetTiposEnvioRed();
        IList<TipoEnvioAutorizadoSistemaSiltraDto> GetTiposEnvioSiltra();

        /// <summary>
        /// Returns the count as a plain int.
        /// </summary>
        int GetNumeroDeAutorizados();
        void AsignarPrimerAutorizadoATodasLasEmpresas();
        /// <summary>
        /// Takes only an entity id.
        /// </summary>
        void DesasignarAutorizado(int entityId);

    }
}
