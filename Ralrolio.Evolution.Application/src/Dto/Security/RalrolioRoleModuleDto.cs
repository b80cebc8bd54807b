/*
 * Role module with a name and two section lists, Sections and AmbitSections. Unlike the
 * master-data DTOs it carries no MapFrom attribute, and its setters notify only on change.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Application.Dto.Security
{
    public class RalrolioRoleModuleDto : BaseDto
    {
        public RalrolioRoleModuleDto()
        {
            // Both lists start empty so callers can add without a null check; they become null
            // only when null is assigned.
            Sections = new List<RalrolioRoleSectionDto>();
            AmbitSections = new List<RalrolioRoleSectionDto>();

        }

        private IList<RalrolioRoleSectionDto> sections;
        private IList<RalrolioRoleSectionDto> ambitSections;
        private string name;

        public string Name
        {
            get { return name; }
            set
            {
                if (value == name)
                    return;

                name = value;
                NotifyOfPropertyChange("Name");
            }
        }

        public IList<RalrolioRoleSectionDto> Sections
        {
            get
            {
                return sections;
            }
            set
            {
                // object.Equals compares the lists by reference and handles null, so a different
                // list with the same items still replaces and notifies, while reassigning the same
                // instance does nothing.
                if (Equals(value, sections)) return;
                sections = value;
                NotifyOfPropertyChange("Sections");
            }
        }

        public IList<RalrolioRoleSectionDto> AmbitSections
        {
            get
            {
                return ambitSections;
            }
            set
            {
                if (Equals(value, ambitSections)) return;
                ambitSections = value;
                NotifyOfPropertyChange("AmbitSections");
            }
        }

        public override string ToString()
        {
            // Returns null when no name has been set.
            return Name;
        }
    }
}
