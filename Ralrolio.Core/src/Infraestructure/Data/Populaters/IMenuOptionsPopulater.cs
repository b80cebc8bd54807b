using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities.MenuOption;

namespace Ralrolio.Core.Infraestructure.Data.Populaters
{
    /// <summary>
    /// A module's entries of the application menu.
    /// </summary>
    public interface IMenuOptionsPopulater
    {
        void AddMenuOptions(ref IList<MenuOption> menuOptions);
    }
}
