using System;

namespace Ralrolio.Core.Infraestructure.Utils.DataAnnotations
{
    /// <summary>
    /// The place of an enum member when its members are listed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class EnumOrderAttribute : Attribute
    {
        public int Order { get; set; }
    }
}
