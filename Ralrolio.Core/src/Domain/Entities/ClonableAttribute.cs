using System;

namespace Ralrolio.Core.Domain.Entities
{
    /// <summary>
    /// Marks a property whose value is carried over when its object is cloned.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ClonableAttribute : Attribute
    {
    }
}
