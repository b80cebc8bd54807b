/*
 * Exposes CalificacionNumero entities and CalificacionNumeroDto objects through
 * ICalificacionNumeroService, with all of its behaviour inherited from RemoteBaseService; it adds
 * no members of its own.
 */
using System.Linq.Expressions;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Application.Services.Remotes.Maestros
{
    public class RemoteCalificacionNumeroService : RemoteBaseService<CalificacionNumero, CalificacionNumeroDto, ICalificacionNumeroService>, ICalificacionNumeroService
    {
        /// <summary>
        /// The configuration provider is only passed on to the base constructor, and nothing is
        /// stored here.
        /// </summary>
        public RemoteCalificacionNumeroService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {

        }
    }
}
