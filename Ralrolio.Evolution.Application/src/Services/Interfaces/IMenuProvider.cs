/*
 * Supplies the menu options with their children attached, inside a database-context scope.
 */
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Interfaces
{
    public interface IMenuProvider : IDbContextScoped
    {
        IList<MenuOptionDto> GetMenuOptionsWithChildrens();
    }
}
