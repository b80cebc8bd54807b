using System;

namespace Ralrolio.Core.Domain.Exceptions
{
    /// <summary>
    /// An entity or value broke a validation rule; the message lists what failed.
    /// </summary>
    [Serializable]
    public class ValidationException : Exception
    {
        public ValidationException(string message)
            : base(message)
        {
        }
    }
}
