using System;

namespace Ralrolio.Core.Domain.Entities
{
    /// <summary>
    /// Marks a property that copying between entities and DTOs leaves alone.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class IgnoreAttribute : Attribute
    {
    }
}
