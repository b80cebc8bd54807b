using System;

namespace Ralrolio.Core.Domain.Entities.MenuOption
{
    /// <summary>
    /// An entry of a screen's contextual menu, stored beside the application menu (table
    /// ContextualMenuOptions).
    /// </summary>
    [Serializable]
    public class ContextualMenuOption : Entity
    {
    }
}
