using System;

namespace Ralrolio.Core.Domain.Exceptions
{
    /// <summary>
    /// An entity with the same signature as one already stored. The message names the entity;
    /// the joined signature property names and their values complete the user's message.
    /// </summary>
    [Serializable]
    public class DuplicateException : Exception
    {
        public DuplicateException(string message, string properties, string values)
            : base(message)
        {
            DomainSignaturePropertiesJoined = properties;
            DomainSignatureValuesPropertiesJoined = values;
        }

        public string DomainSignaturePropertiesJoined { get; private set; }

        public string DomainSignatureValuesPropertiesJoined { get; private set; }
    }
}
