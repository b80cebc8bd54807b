using System;

namespace Ralrolio.Core.Domain.Exceptions
{
    /// <summary>
    /// An entity cannot be removed while others refer to it.
    /// </summary>
    [Serializable]
    public class ReferenceConstraintException : Exception
    {
        public ReferenceConstraintException(string message)
            : base(message)
        {
        }
    }
}
