using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralrolio.Core.Domain.Entities.MenuOption
{
    /// <summary>
    /// An entry of the application menu: its text, the screen its Action opens, its place (Type,
    /// Father, Weight) and the permissions that show it and let it write.
    /// </summary>
    [Serializable]
    public class MenuOption : Entity
    {
        public string Name { get; set; }

        public string Action { get; set; }

        public string ImagePath { get; set; }

        public TypeMenuOption Type { get; set; }

        /// <summary>
        /// Orders the entries of one level, lightest first.
        /// </summary>
        public int Weight { get; set; }

        public virtual MenuOption Father { get; set; }

        [ForeignKey("Father")]
        public int? Father_Id { get; set; }

        public string AccesoPermission { get; set; }

        public string CrudPermission { get; set; }
    }
}
