using System;

namespace Ralrolio.Core.Presentation.Restricters
{
    /// <summary>
    /// The permission a user needs to open the screen.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class AccessPermissionRestrictionAttribute : Attribute
    {
        public AccessPermissionRestrictionAttribute(string permission)
        {
            Permission = permission;
        }

        public string Permission { get; private set; }
    }
}
