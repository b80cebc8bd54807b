/*
 * Plain menu entry with no change notification: name, action, type, image path, two permission
 * strings and an enabled flag.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Entities.MenuOption;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// Representa el Dto de MenuOption
    /// </summary>
    [MapFrom(typeof(MenuOption))]
    public class MenuOptionDto : BaseDto
    {
        public string Name { get; set; }
        public string Action { get; set; }
        public string Type { get; set; }
        public string ImagePath { get; set; }
        public string CrudPermission { get; set; }
        public string AccesoPermission { get; set; }
        public bool IsEnabled { get; set; }
        /// <summary>
        /// Father and Childrens link entries into a tree; the class sets neither, so Childrens
        /// stays null until assigned.
        /// </summary>
        public MenuOptionDto Father { get; set; }
        public List<MenuOptionDto> Childrens { get; set; }
    }
}
