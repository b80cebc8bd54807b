using System;

namespace Ralrolio.Core.Domain.Exceptions
{
    /// <summary>
    /// The store refused an operation (a broken constraint, a lost connection ...); the inner
    /// exception tells why.
    /// </summary>
    [Serializable]
    public class InfraestructureDataException : Exception
    {
        public InfraestructureDataException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
