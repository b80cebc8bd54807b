namespace Ralrolio.Core.Domain.Entities.MenuOption
{
    /// <summary>
    /// The place of an entry in the menu: a module's root, a submenu, or an option that opens a
    /// screen. OpcionMenu and OptionMenu are other names of Module and MenuOption.
    /// </summary>
    public enum TypeMenuOption
    {
        Module,
        Menu,
        MenuOption,
    }
}
