using System;

namespace Ralrolio.Core.Domain.Exceptions
{
    /// <summary>
    /// A text could not be read as the value it should hold.
    /// </summary>
    [Serializable]
    public class ParseException : Exception
    {
        public ParseException(string message)
            : base(message)
        {
        }
    }
}
