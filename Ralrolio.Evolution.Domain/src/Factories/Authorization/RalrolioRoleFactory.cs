using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Domain.Entities.Authorization;

namespace Ralrolio.Evolution.Domain.Factories.Authorization
{
    /// <summary>
    /// Builds roles and the permissions they hold.
    /// </summary>
    public static class RalrolioRoleFactory
    {
        public static RalrolioRole CreateRole()
        {
            return new RalrolioRole { Permissions = new List<RalrolioPermission>() };
        }

        /// <summary>
        /// A role holding every permission of the catalogues (payroll and master data), each a
        /// new permission of its own.
        /// </summary>
        public static RalrolioRole CreateRoleWithPermissions()
        {
            RalrolioRole role = CreateRole();
            foreach (RalrolioPermission permission in LaboralPermissions.Permissions.Concat(MaestrosPermissions.Permissions))
                role.AddPermission(CreatePermission(permission.Identifier, permission.Module, permission.Section, permission.Group));
            return role;
        }

        public static RalrolioPermission CreatePermission()
        {
            return new RalrolioPermission();
        }

        /// <summary>
        /// A permission named by its identifier, filed under its module, section and group.
        /// </summary>
        public static RalrolioPermission CreatePermission(string identifier, string module, string section, string group)
        {
            return new RalrolioPermission
            {
                Name = identifier,
                Identifier = identifier,
                Module = module,
                Section = section,
                Group = group
            };
        }

        /// <summary>
        /// As <see cref="CreatePermission(string, string, string, string)"/>, granted only inside
        /// the ambit it is given.
        /// </summary>
        public static RalrolioPermission CreateAmbitPermission(string identifier, string module, string section, string group)
        {
            RalrolioPermission permission = CreatePermission(identifier, module, section, group);
            permission.AppliesAmbitSecurity = true;
            return permission;
        }
    }
}
