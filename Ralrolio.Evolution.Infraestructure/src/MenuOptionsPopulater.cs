using Ralrolio.Core.Domain.Entities.MenuOption;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;
using Ralrolio.Core.Infraestructure.CrossCutting.Modules;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters
{
    internal class MenuOptionsPopulater : IMenuOptionsPopulater, IPopulater
    {
        public void Populate<TContext>(TContext context) where TContext : DbContext
        {
            PublisherInicioViewMessage.Send("Rellenando opciones de menú ...");

            IList<MenuOption> menuoptions = BuildMenuOptionsList();
            SaveMenu(context, menuoptions);
        }

        private static void SaveMenu<TContext>(TContext context, IList<MenuOption> listaMenu) where TContext : DbContext
        {
            //Clean the record we had until now
            context.Set<MenuOption>().RemoveRange(context.Set<MenuOption>());
            // Saving the deletions before the loop means the duplicate checks below only see
            // options added in this run.
            context.SaveChanges();

            foreach (MenuOption menuOption in listaMenu)
            {
                Expression<Func<MenuOption, object>> identifier;
                Func<MenuOption, bool> expression;

                if (menuOption.Father != null)
                {
                    identifier = x => new { x.Name, x.Action, x.Father_Id };
                    expression = option => option.Name == menuOption.Name && option.Action == menuOption.Action && option.Father.Name == menuOption.Father.Name && option.Father.Action == menuOption.Father.Action;

                }
                else
                {
                    identifier = x => new { x.Name, x.Action };
                    expression = option => option.Name == menuOption.Name && option.Action == menuOption.Action;
                }


                // Any with a Func runs in memory over the set, so it only sees rows already in the
                // database, not ones queued by AddOrUpdate in this loop.
                bool entityExists = context.Set<MenuOption>().Any(expression);
                if (entityExists)
                {
                    // A duplicate is logged and skipped, so the first option with that key wins.
                    LoggerManager.GetLogger<MenuOptionsPopulater>().Fatal("You have introduced a MenuOption duplicated {0} by Name", menuOption.Name);
                }
                else
                {
                    // A new father that matches a stored option by Name and Action is swapped for
                    // the stored one so no second copy of the parent is inserted.
                    if (menuOption.Father != null && menuOption.Father.IsTransient())
                    {
                        bool hasParent = context.Set<MenuOption>().Any(x => x.Name == menuOption.Father.Name && x.Action == menuOption.Father.Action);
                        if (hasParent)
                        {
                            menuOption.Father = context.Set<MenuOption>().First(x => x.Name == menuOption.Father.Name && x.Action == menuOption.Father.Action);
                        }

                    }
                    // The key is Name and Action, plus Father_Id when there is a parent, so equal
                    // names under different parents stay distinct.
                    context.Set<MenuOption>().AddOrUpdate(identifier, menuOption);
                }
            }
        }

        /// <summary>
        /// Builds the same match that SaveMenu builds inline: Name and Action, plus the father's
        /// Name and Action when there is a father.
        /// </summary>
        private static Func<MenuOption, bool> BuildMenuOptionIdentifier(MenuOption menuOption)
        {
            Func<MenuOption, bool> expression;

            if (menuOption.Father != null)
            {
                expression = option => option.Name == menuOption.Name && option.Action == menuOption.Action && option.Father.Name == menuOption.Father.Name && option.Father.Action == menuOption.Father.Action;

            }
            else
            {
                expression = option => option.Name == menuOption.Name && option.Action == menuOption.Action;
            }

            return expression;
        }

        private IList<MenuOption> BuildMenuOptionsList()
        {
            IList<MenuOption> menuoptions = new List<MenuOption>();
            AddMenuOptions(ref menuoptions);

            //Poné el tipo de menu
            FillMenuOptionType(menuoptions);

            return menuoptions;
        }

        /// <summary>
        /// Every other class in the loaded modules that implements the interface adds its options
        /// into the shared list; this class is excluded so it does not create itself again.
        /// </summary>
        public void AddMenuOptions(ref IList<MenuOption> menuOptions)
        {
            IEnumerable<Type> typesThatImplementPopulater = Modules.AllClasses.Where(type => typeof(IMenuOptionsPopulater).IsAssignableFrom(type) &&
                                                                                              type.IsClass && type != this.GetType());

            foreach (var type in typesThatImplementPopulater)
            {
                // Each populater needs a public parameterless constructor, or CreateInstance
                // throws.
                var populater = (IMenuOptionsPopulater)Activator.CreateInstance(type);
                populater.AddMenuOptions(ref menuOptions);
            }
        }

        /// <summary>
        /// An option counts as a parent when another option's father has the same Name; every other
        /// option is marked as a leaf.
        /// </summary>
        private static void FillMenuOptionType(IList<MenuOption> menuList)
        {
            List<MenuOption> backMenuList = menuList.ToList();

            foreach (var menuOption in backMenuList)
            {
                if (backMenuList.Any(x => x.Father != null && x.Father.Name == menuOption.Name))
                {
                    continue;
                }
                menuOption.Type = TypeMenuOption.MenuOption;
            }
        }
    }
}
