using System;

namespace Ralrolio.Core.Domain.Entities
{
    /// <summary>
    /// Marks a member that a query projection leaves out unless the caller asks to expand it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ExplicitExpansionAttribute : Attribute
    {
    }
}
