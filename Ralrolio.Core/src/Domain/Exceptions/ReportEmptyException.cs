using System;

namespace Ralrolio.Core.Domain.Exceptions
{
    /// <summary>
    /// A report has no data to show.
    /// </summary>
    [Serializable]
    public class ReportEmptyException : Exception
    {
        public ReportEmptyException(string message)
            : base(message)
        {
        }
    }
}
