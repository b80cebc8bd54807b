/*
 * Role section with a name and a permission list, notifying only when a setter changes something.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Application.Dto.Security
{
    public class RalrolioRoleSectionDto : BaseDto
    {
        public RalrolioRoleSectionDto()
        {
            // Only Permissions is created here, as an empty list.
            Permissions = new List<RalrolioPermissionDto>();
        }

        private IList<RalrolioPermissionDto> permissions;
        private IList<RalrolioPermissionDto> selectablePermissions;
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


        public IList<RalrolioPermissionDto> Permissions
        {
            get
            {
                return permissions;
            }
            set
            {
                // Reference comparison via object.Equals: the same instance is ignored, and any
                // other list, even an equal one, notifies.
                if (Equals(value, permissions)) return;
                permissions = value;
                NotifyOfPropertyChange("Permissions");
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
