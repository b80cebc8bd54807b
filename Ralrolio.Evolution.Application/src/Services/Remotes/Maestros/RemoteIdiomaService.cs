/*
 * Provides IIdiomaService for Idioma entities and IdiomaDto objects entirely through
 * RemoteBaseService; the class declares only a constructor.
 */
using System.Linq.Expressions;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Application.Services.Remotes.Maestros
{
    public class RemoteIdiomaService : RemoteBaseService<Idioma, IdiomaDto, IIdiomaService>, IIdiomaService
    {
        /// <summary>
        /// The configuration is passed to the base class unchanged.
        /// </summary>
        public RemoteIdiomaService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }
    }
}
