using System;

namespace Ralrolio.Core.Infraestructure.CrossCutting.Scope
{
    /// <summary>
    /// Marks a member of an <see cref="IDbContextScoped"/> service that needs no database context
    /// of its own (it touches no stored data).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class NotScopedAttribute : Attribute
    {
    }
}
