/*
 * Gives each caller a logger named after a type's full name. The logger writes one timestamped
 * line per message through System.Diagnostics.Trace, so output goes wherever the trace listeners
 * send it. Debug, Info and Fatal take a format with arguments, while Error takes a plain message
 * and an optional exception.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Ralrolio.Core.Infraestructure.CrossCutting.Logging
{
    /// <summary>
    /// Hands out the logger of a source type; messages go to the trace listeners.
    /// </summary>
    public static class LoggerManager
    {
        public static ILogger GetLogger<T>()
        {
            // A new logger is made on every call; a logger holds no state beyond its source name.
            return new TraceLogger(typeof(T).FullName);
        }

        private sealed class TraceLogger : ILogger
        {
            private readonly string source;

            public TraceLogger(string source)
            {
                this.source = source;
            }

            public void Debug(string format, params object[] args)
            {
                Write("DEBUG", format, args);
            }

            public void Info(string format, params object[] args)
            {
                Write("INFO", format, args);
            }

            public void Error(string message, Exception exception = null)
            {
                // The exception text is appended and the null arguments skip formatting, so braces
                // in the message are kept as written.
                Write("ERROR", exception == null ? message : message + Environment.NewLine + exception, null);
            }

            public void Fatal(string format, params object[] args)
            {
                Write("FATAL", format, args);
            }

            private void Write(string level, string format, object[] args)
            {
                // Without arguments the format is used as written, so a message that contains
                // braces does not go through string.Format.
                string message = args == null || args.Length == 0 ? format : string.Format(CultureInfo.CurrentCulture, format, args);
                // Each line holds the local time, level, source and message, as in "... INFO
                // My.Type: started".
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} {1} {2}: {3}", DateTime.Now, level, source, message));
            }
        }
    }
}
