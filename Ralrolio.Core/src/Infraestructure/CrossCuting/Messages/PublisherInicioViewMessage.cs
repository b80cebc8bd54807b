using System;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;

namespace Ralrolio.Core.Infraestructure.CrossCuting.Messages
{
    /// <summary>
    /// Publishes the progress messages of the start (filling the database ...) to the start view
    /// that listens, and to the log.
    /// </summary>
    public sealed class PublisherInicioViewMessage
    {
        private PublisherInicioViewMessage()
        {
        }

        public static event Action<string> Published;

        public static void Send(string message)
        {
            LoggerManager.GetLogger<PublisherInicioViewMessage>().Info(message);
            Action<string> published = Published;
            if (published != null) published(message);
        }
    }
}
