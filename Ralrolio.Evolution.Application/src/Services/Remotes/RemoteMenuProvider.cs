/*
 * Fetches the menu options with their children by forwarding one call through the inherited Invoke
 * to an IMenuProvider. The MenuOptionDto list is returned as received.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Entities.MenuOption;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Remotes
{
    public class RemoteMenuProvider : RemoteBaseService<MenuOption, MenuOptionDto, IMenuProvider>, IMenuProvider
    {
        public RemoteMenuProvider(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// Takes no arguments, so nothing at this layer varies the result by caller. Any filtering
        /// happens in the target provider.
        /// </summary>
        public IList<MenuOptionDto> GetMenuOptionsWithChildrens()
        {
            return this.Invoke<IMenuProvider, IList<MenuOptionDto>>(p => p.GetMenuOptionsWithChildrens());
        }
    }
}
