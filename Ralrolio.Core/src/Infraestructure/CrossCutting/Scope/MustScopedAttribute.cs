using System;

namespace Ralrolio.Core.Infraestructure.CrossCutting.Scope
{
    /// <summary>
    /// Marks an <see cref="IDbContextScoped"/> service that must run on the data context of its
    /// resolve (a transactional service).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class MustScopedAttribute : Attribute
    {
    }
}
