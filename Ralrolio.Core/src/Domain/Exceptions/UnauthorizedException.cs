using System;

namespace Ralrolio.Core.Domain.Exceptions
{
    /// <summary>
    /// The current user lacks the permission an operation needs.
    /// </summary>
    [Serializable]
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException(string message)
            : base(message)
        {
        }
    }
}
