namespace Ralrolio.Core.Presentation.Error
{
    using System;
    using System.Globalization;

    using Ralrolio.Core.Presentation.Helpers;
    using Infraestructure.CrossCutting.Logging;

    /// <summary>
    /// Logs errors through the shared logger and, when asked, shows them in a message box; every
    /// overload ends in the six-argument one.
    /// </summary>
    public class ErrorHandler
    {
        /// <summary> 
        /// Escribe un mensaje en el log y si <paramref name="showMessage"/> es true en la Mensaje con la caption <paramref name="caption"/>
        /// </summary>
        /// <param name="message">Mensaje que se va a mostrar</param>
        /// <param name="ex">Excepción asociada si la hay</param>
        /// <param name="showMessage">Indica si se muestra un mensaje o no</param>
        public static void HandleError(string message, Exception ex, bool showMessage = false)
        {
            // An empty parameter array means the format loop never runs, so the message is logged
            // exactly as given.
            HandleError(message, new object[0], ex, showMessage);
        }

        public static void HandleError(string message, string caption, Exception ex)
        {
            // This overload only logs; the caption is kept but no box is shown.
            HandleError(message, caption, new object[0], ex, false, System.Windows.MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Escribe el mensaje en el log y si <paramref name="showMessage"/> es true en el Mensaje 
        /// de error por defecto.
        /// </summary>
        /// <param name="message">Mensaje a visalizar</param>
        /// <param name="param">Parámetro y excepcion</param>
        /// <param name="ex">Excepción</param>
        /// <param name="showMessage">Indica si muestra o no el mensaje de error</param>
        public static void HandleError(string message, object param, Exception ex, bool showMessage = false)
        {
            HandleError(message, new[] { param }, ex, showMessage);
        }

        /// <summary>
        /// Escribe el mensaje en el log y muestra el mensaje de error por defecto
        /// </summary>
        /// <param name="message">Mensaje</param>
        /// <param name="parameters">Mensaje y parámetros efectuados</param>
        /// <param name="ex">Excepción</param>
        public static void HandleError(string message, object[] parameters, Exception ex, bool showMessage = false)
        {
            // The caption defaults to "Error" for overloads that do not supply one.
            HandleError(message, "Error", parameters, ex, showMessage);
        }

        /// <summary>
        /// Escribe en el log el mensaje y muestra el mensaje de error pasado por parámetro
        /// </summary>
        /// <param name="message">Mensaje</param>
        /// <param name="caption">Mensaje de error</param>
        /// <param name="parameters">Parámetros</param>
        /// <param name="ex">Excepción</param>
        public static void HandleError(string message, string caption, object[] parameters, Exception ex, bool showMessage = false)
        {
            HandleError(message, caption, parameters, ex, showMessage, System.Windows.MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Escribe en el log el mensaje y muestra el mensaje de error pasado por parámetro
        /// </summary>
        public static void HandleError(string message, string caption, object[] parameters, Exception ex, bool showMessage = false, System.Windows.MessageBoxImage icon = System.Windows.MessageBoxImage.Exclamation)
        {
            // The message is formatted once, with the parameters as {0}, {1}, ... and the
            // innermost exception text as the placeholder after the last parameter. A null array
            // throws here.
            if (parameters.Length > 0)
            {
                var args = new object[parameters.Length + 1];
                Array.Copy(parameters, args, parameters.Length);
                args[parameters.Length] = GetMostInnerMessage(ex);
                message = string.Format(CultureInfo.CurrentCulture, message, args);
            }

            // Logging always happens, whether or not the message box is shown.
            LoggerManager.GetLogger<ErrorHandler>().Error(message, ex);
            if (showMessage)
            {
                DisplayMessagesHelper.ShowMessageBox(caption, message, icon);
            }
        }

        /// <summary>
        /// Walks down the InnerException chain and returns the deepest message, or an empty string
        /// for null.
        /// </summary>
        public static string GetMostInnerMessage(Exception ex)
        {
            if (ex == null)
            {
                return string.Empty;
            }

            if (ex.InnerException == null)
            {
                return ex.Message;
            }

            return GetMostInnerMessage(ex.InnerException);
        }
    }
}
