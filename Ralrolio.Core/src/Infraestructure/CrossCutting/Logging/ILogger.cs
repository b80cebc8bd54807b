using System;

namespace Ralrolio.Core.Infraestructure.CrossCutting.Logging
{
    /// <summary>
    /// Writes messages of one source; formats take <see cref="string.Format(string, object[])"/>
    /// arguments.
    /// </summary>
    public interface ILogger
    {
        void Debug(string format, params object[] args);

        void Info(string format, params object[] args);

        void Error(string message, Exception exception = null);

        void Fatal(string format, params object[] args);
    }
}
