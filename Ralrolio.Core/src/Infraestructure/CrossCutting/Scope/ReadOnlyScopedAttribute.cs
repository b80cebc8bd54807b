using System;

namespace Ralrolio.Core.Infraestructure.CrossCutting.Scope
{
    /// <summary>
    /// Marks a member of an <see cref="IDbContextScoped"/> service that only reads stored data,
    /// so its context saves nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class ReadOnlyScopedAttribute : Attribute
    {
    }
}
