/*
 * Builds the navigation menu as a tree of DTOs. It loads all menu options once, sorted by weight,
 * and takes every option of type Module as a root. It then recursively attaches children, found by
 * matching each option's parent id against the same in-memory list. Each child DTO holds a
 * reference back to its parent DTO, so the tree can be walked in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Core.Domain.Entities.MenuOption;


namespace Ralrolio.Evolution.Application.Services.Implementation
{
    public class MenuProvider : IMenuProvider, IDbContextScoped, ITransientDependency
    {
        private IRepositoryFactory RepositoryFactory { get; set; }
        private ITypeAdapter TypeAdapter { get; set; }
        public MenuProvider(
            IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter
        )
        {
            RepositoryFactory = repositoryFactory;
            TypeAdapter = typeAdapter;
        }

        public IList<MenuOptionDto> GetMenuOptionsWithChildrens()
        {


            // All options are loaded in one query so the recursion searches this list instead of
            // the database. Ordering by weight sets the order of the roots.
            var menusOptions = RepositoryFactory.GetAll<MenuOption>()
                                                        .OrderBy(x => x.Weight)
                                                        .ToList();

            // Roots are picked by type alone, not by having no Father.
            var root = menusOptions.Where(x => x.Type == TypeMenuOption.Module);
            var result = new List<MenuOptionDto>();
            foreach (var option in root)
            {
                var menuBase = CrearDto(option, null, menusOptions);
                result.Add(menuBase);
            }



            return result;
        }

        private MenuOptionDto CrearDto(MenuOption option, MenuOptionDto padre, IEnumerable<MenuOption> todos)
        {
            var menuBase = new MenuOptionDto().SetId(option.Id);
            menuBase.Name = option.Name;
            menuBase.Action = option.Action;
            menuBase.Type = option.Type.ToString();
            menuBase.ImagePath = option.ImagePath;
            menuBase.CrudPermission = option.CrudPermission;
            menuBase.AccesoPermission = option.AccesoPermission;
            // Roots are built with a null parent, so only child DTOs get Father set.
            if (padre != null)
            {
                menuBase.Father = padre;
            }
            // Children are the options whose Father id equals this option's id, sorted by weight.
            // Recursion stops at options that have no children.
            if (todos.Any(x => x.Father != null && x.Father.Id == option.Id))
            {
                var options = todos.Where(x => x.Father != null && x.Father.Id == option.Id).OrderBy(x => x.Weight);
                var childrens = new List<MenuOptionDto>();
                foreach (var op in options)
                {
                    var m = CrearDto(op, menuBase, todos);
                    childrens.Add(m);
                }
                menuBase.Childrens = childrens;
            }
            return menuBase;
        }


    }
}
