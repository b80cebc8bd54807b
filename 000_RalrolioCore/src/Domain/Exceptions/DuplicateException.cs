using System;

namespace Ralrolio.Core.Domain.Exceptions
{
    /// <summary>
    /// An entity with the same signature as one already stored. The message names the entity, Properties the signature properties and Values their
    /// values.
    /// </summary>
    [Serializable]
    public class DuplicateException : Exception
    {
        public DuplicateException(string message, string properties, string values)
            : base(message)
        {
            Properties = properties;
            Values = values;
        }

        public string Properties { get; private set; }

        public string Values { get; private set; }
    }
}
