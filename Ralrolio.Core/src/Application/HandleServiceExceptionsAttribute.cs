using System;

namespace Ralrolio.Core.Application
{
    /// <summary>
    /// Marks a service whose exceptions reach its callers as they are raised, for the screens to
    /// show them to the user.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class HandleServiceExceptionsAttribute : Attribute
    {
    }
}
