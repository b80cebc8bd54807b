using System;

namespace Ralrolio.Core.Presentation.Restricters
{
    /// <summary>
    /// The permission a user needs to create, change or delete in the screen.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class EditPermissionRestrictionAttribute : Attribute
    {
        public EditPermissionRestrictionAttribute(string permission)
        {
            Permission = permission;
        }

        public string Permission { get; private set; }
    }
}
