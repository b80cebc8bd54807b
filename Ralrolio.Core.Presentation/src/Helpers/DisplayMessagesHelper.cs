namespace Ralrolio.Core.Presentation.Helpers
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
    using Ralrolio.Core.Presentation.BaseViewModel.Notification;
    using Ralrolio.Core.Presentation.ViewModels.Controls;
    using Ralrolio.Core.Presentation.ViewModels.Interfaces.Controls;
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using Caliburn.Micro;
    using DevExpress.Mvvm;
    using DevExpress.Xpf.Core;

    /// <summary>
    /// Permite mostrar mensajes al usuario.
    /// </summary>
    public static class DisplayMessagesHelper
    {
        /// <summary>
        /// Mensaje de confirmación de eliminación.
        /// </summary>
        private static string DeleteConfirmationMessage
        {
            get
            {
                return ResourceProviderFactory.TranslateLabel("DeleteConfirmationMessage");
            }
        }

        /// <summary>
        /// Mensaje de título en confirmación de eliminación.
        /// </summary>
        private static string DeleteConfirmationTitle
        {
            get
            {
                return ResourceProviderFactory.TranslateLabel("DeleteConfirmationTitle");
            }
        }

        #region Confirm Messages
        /// <summary>
        /// Mensaje de confirmación de eliminar el elemento indicado
        /// </summary>
        /// <param name="toDelete">Elemento</param>
        /// <returns>retorna true|false segun seleccion</returns>
        public static bool ShowDeleteMessageConfirmation(object toDelete)
        {
            // The result is captured inside the lambda. Invoke is synchronous, so it has been
            // assigned by the time it is returned, whichever thread called this method.
            bool result = false;
            // DTOs supply their own display text through ToStringObject, and any other object
            // falls back to ToString. A null toDelete throws at this line.
            string message = toDelete is BaseDto ? (toDelete as BaseDto).ToStringObject() : toDelete.ToString();
            string mensage = string.Format(CultureInfo.CurrentCulture, DeleteConfirmationMessage, message);
            // The title is formatted with toDelete itself rather than the display text above. The
            // message and the title can therefore show different text for the same item.
            string title = string.Format(CultureInfo.CurrentCulture, DeleteConfirmationTitle, toDelete);
            Application.Current.Dispatcher.Invoke(() => result = DXMessageBox.Show(mensage, title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes);
            return result;
        }

        /// <summary>
        /// Confirmation message to delete with security
        /// </summary>
        /// <param name="toDelete">Item Selected</param>
        /// <returns>True si el Captcha fue validado, falso si no es así</returns>
        public static bool ShowDeleteMessageConfirmationSecurity(object toDelete)
        {
            bool result = false;
            string message = toDelete is BaseDto ? (toDelete as BaseDto).ToStringObject() : toDelete.ToString();

            // In this variant the title carries the item's display text, and it is passed to the
            // captcha dialog as its caption.
            string title = string.Format(CultureInfo.CurrentCulture, DeleteConfirmationTitle, message);

            ////Mostrar Captcha

            CaptchaViewModel listDialog = new CaptchaViewModel(title);
            IWindowManager windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            // ShowDialog runs modally on the UI thread. Result is read only after the dialog has
            // closed, so it holds the captcha outcome and is false unless the dialog sets it.
            Application.Current.Dispatcher.Invoke(() => windowManager.ShowDialog(listDialog));
            result = listDialog.Result;
            return result;
        }

        /// <summary>
        /// Mensaje de confirmación
        /// </summary>
        /// <param name="message">Mensaje</param>
        /// <returns>retorna true|false segun seleccion</returns>
        public static bool ShowMessageConfirmation(string message)
        {
            bool result = false;
            // The message and title are shown as given and are not parsed as format strings, so
            // literal braces in them are displayed as they are.
            Application.Current.Dispatcher.Invoke(() => result = DXMessageBox.Show(message, ResourceProviderFactory.TranslateLabel("Advertencia"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes);
            return result;
        }

        /// <summary>
        /// Mensaje de confirmación
        /// </summary>
        /// <param name="message">Mensaje</param>
        /// <param name="title">Título</param>
        /// <returns>retorna true|false segun seleccion</returns>
        public static bool ShowMessageConfirmation(string message, string title)
        {
            bool result = false;
            Application.Current.Dispatcher.Invoke(() => result = DXMessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes);
            return result;
        }

        /// <summary>
        /// Mensaje de confirmación
        /// </summary>
        /// <param name="message">Mensaje</param>
        /// <param name="title">Título</param>
        /// <param name="labelButtonAcept">Label Button Aceptar</param>
        /// <param name="labelButtonCancel">Label Button Cancelar</param>
        /// <returns>retorna true|false segun seleccion</returns>
        public static bool ShowMessageConfirmation(string message, string title, string labelButtonAcept, string labelButtonCancel)
        {
            bool result = false;
            PreguntaViewModel listDialog = new PreguntaViewModel(title, message, labelButtonAcept, labelButtonCancel);
            IWindowManager windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            // The dialog is modal, so Resultado holds the user's choice by the time it is read
            // after Invoke returns.
            Application.Current.Dispatcher.Invoke(() => windowManager.ShowDialog(listDialog));
            result = listDialog.Resultado;

            return result;
        }
        #endregion

        #region Text Edit Messages

        /// <summary>
        /// Mensaje con Text Edit
        /// </summary>
        /// <param name="message">Mensaje</param>
        /// <param name="labelTextEdit">Text Edit</param>
        /// <returns>retorna un mensaje</returns>
        public static string ShowMessageTextEdit(string message, string labelTextEdit)
        {
            string result = null;
            // The view model comes from the container, and all three properties are set before it
            // is shown. DisplayName becomes the window caption and repeats the text-box label.
            IDisplayMessageTextEditViewModel listDialog = ContainerBootstrapper.Resolve<IDisplayMessageTextEditViewModel>();
            listDialog.Message = message;
            listDialog.LabelTextEdit = labelTextEdit;
            listDialog.DisplayName = labelTextEdit;
            IWindowManager windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            Application.Current.Dispatcher.Invoke(() => windowManager.ShowDialog(listDialog));
            // Whatever the text box holds when the dialog closes is returned, whether the dialog
            // was accepted or cancelled.
            result = listDialog.EditValueTextEdit;

            return result;
        }

        /// <summary>
        /// Muestra un mensaje con Text Edit
        /// </summary>
        /// <param name="texto">El texto inicial</param>
        /// <returns>retorna un mensaje</returns>
        public static string ShowMessageTextEdit(string texto)
        {
            string result = null;
            DisplayMessageTextEditViewModel listDialog = new DisplayMessageTextEditViewModel();
            // The initial text is placed in the edit value before the dialog opens, so with no
            // edits the same string is returned.
            listDialog.EditValueTextEdit = texto;
            IWindowManager windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            Application.Current.Dispatcher.Invoke(() => windowManager.ShowDialog(listDialog));
            result = listDialog.EditValueTextEdit;

            return result;
        }

        #endregion
        #region Messages Box

        /// <summary>
        /// Mensaje de TituloP
        /// </summary>
        /// <param name="title">Titulo</param>
        /// <param name="message">Mensaje</param>
        public static void ShowMessageBox(string title, string message)
        {
            MessageBoxResult result = MessageBoxResult.None;
            // The user can only acknowledge an OK box, so the captured result has no effect on
            // what this method does.
            Application.Current.Dispatcher.Invoke(() => result = DXMessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Asterisk));
        }

        /// <summary>
        /// Exclamación
        /// </summary>
        /// <param name="message">Mensaje</param>
        public static void ShowMessageBoxValidation(string message)
        {
            // Validation messages use the translated "Validacion" caption together with the
            // exclamation icon.
            ShowMessageBox(ResourceProviderFactory.TranslateLabel("Validacion"), message, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Exclamación
        /// </summary>
        /// <param name="title">Titulo</param>
        /// <param name="message">Mensaje</param>
        public static void ShowMessageBoxValidation(string title, string message)
        {
            ShowMessageBox(title, message, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Error
        /// </summary>
        /// <param name="ex">Exception</param>
        public static void ShowMessageBoxError(Exception ex)
        {
            // Only ex.Message is shown, without the inner exception or stack trace. A null ex
            // throws here.
            ShowMessageBox(ResourceProviderFactory.TranslateLabel("Error"), ex.Message, MessageBoxImage.Hand);
        }

        /// <summary>
        /// Error
        /// </summary>
        /// <param name="title">Titulo</param>
        /// <param name="message">Mensaje</param>
        public static void ShowMessageBoxError(string title, string message)
        {
            ShowMessageBox(title, message, MessageBoxImage.Hand);
        }

        /// <summary>
        /// Mensaje
        /// </summary>
        /// <param name="title">Titulo</param>
        /// <param name="message">Mensaje</param>
        /// <param name="image">Image</param>
        public static void ShowMessageBox(string title, string message, MessageBoxImage image)
        {
            MessageBoxResult result = MessageBoxResult.None;
            Application.Current.Dispatcher.Invoke(() => result = DXMessageBox.Show(message, title, System.Windows.MessageBoxButton.OK, image));
        }

        /// <summary>
        /// Mensaje de confirmación
        /// </summary>
        /// <param name="title">Título</param>
        /// <param name="message">Mensaje</param>
        /// <returns>retorna true|false segun seleccion</returns>
        public static bool ShowConfirmationBox(string title, string message)
        {
            MessageBoxResult result = MessageBoxResult.None;
            Application.Current.Dispatcher.Invoke(() => result = DXMessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question));

            // Closing the box without choosing leaves a value other than Yes, so that case is
            // treated as a refusal.
            return result == MessageBoxResult.Yes;
        }

        #endregion

        #region Notification
        /// <summary>
        /// Mensaje de Notificacion
        /// </summary>
        /// <param name="message">Mensaje</param>
        public static void ShowNotification(string message)
        {
            // Invoke blocks the caller until the toast has been created on the UI thread, unlike
            // ShowNotificationCustom, which queues it.
            Application.Current.Dispatcher.Invoke(() => ShowNotificationSync(message));
        }

        /// <summary>
        /// Mensaje de Notificacion
        /// </summary>
        /// <param name="message">Mensaje</param>
        private static void ShowNotificationSync(string message)
        {
            // If the notification service cannot be resolved, cast or built, for example when the
            // pack image is missing, the same text is shown in a plain information box instead, so
            // the message still reaches the user.
            try
            {
                INotificationService notificationService = ContainerBootstrapper.Resolve<INotificationService>();
                (notificationService as DevExpress.Mvvm.UI.NotificationService).ApplicationId = "Ralrolio";
                ImageSource icon = new BitmapImage(new Uri("pack://application:,,,/Ralrolio.Evolution.Presentation;Component/Images/logo.png", UriKind.Absolute));
                INotification notification = notificationService.CreatePredefinedNotification(message, string.Empty, string.Empty, icon);
                // ShowAsync is not awaited. The surrounding catch therefore covers only the setup
                // steps above, not failures that happen while the toast is on screen.
                notification.ShowAsync();
            }
            catch (Exception)
            {
                ShowMessageBox(string.Empty, message);
            }
        }

        /// <summary>
        /// Muestra una notificación personalizada.
        /// </summary>
        /// <param name="message">El mensaje a mostrar</param>
        public static void ShowNotificationCustom(string message)
        {
            // This uses an empty header, no error styling and the five-second duration, and it
            // passes no file path.
            ShowNotificationCustom(string.Empty, message, false, null);
        }

        /// <summary>
        /// Muestra una notificación personalizada.
        /// </summary>
        /// <param name="header">El encabezado. Opcional.</param>
        /// <param name="message">El mensaje a mostrar</param>
        /// <param name="errorOrWarning">Indica si el mensaje es error o warning</param>
        /// <param name="pathFile">La ruta del archivo</param>
        public static void ShowNotificationCustom(string header, string message, bool errorOrWarning = false, string pathFile = null)
        {
            // Null or empty messages are dropped without showing anything; every other overload in
            // this class shows whatever it receives.
            if (!string.IsNullOrEmpty(message))
            {
                try
                {
                    // BeginInvoke queues the toast and returns at once, so the caller never waits
                    // for it. Because of that, this try/catch only sees exceptions thrown while
                    // queuing. A failure inside the lambda is raised later on the UI thread, and
                    // the message box fallback below does not handle it.
                    Application.Current.Dispatcher.BeginInvoke(
                        new Action(() =>
                        {
                            NotificationViewModel notificationViewModel = new NotificationViewModel(header, message, errorOrWarning);
                            // These settings are written to the instance handed back by the
                            // container. If the container returns a shared instance, each call
                            // overwrites the position, template, duration and maximum count for
                            // every notification shown through it.
                            INotificationService notificationService = ContainerBootstrapper.Resolve<INotificationService>();
                            (notificationService as DevExpress.Mvvm.UI.NotificationService).ApplicationId = "Ralrolio";
                            (notificationService as DevExpress.Mvvm.UI.NotificationService).CustomNotificationPosition = DevExpress.Mvvm.UI.NotificationPosition.BottomRight;
                            (notificationService as DevExpress.Mvvm.UI.NotificationService).CustomNotificationTemplate = (System.Windows.DataTemplate)Application.Current.Resources["CustomNotificationTemplate"];
                            (notificationService as DevExpress.Mvvm.UI.NotificationService).CustomNotificationDuration = errorOrWarning ? TimeSpan.MaxValue : TimeSpan.FromSeconds(5);
                            (notificationService as DevExpress.Mvvm.UI.NotificationService).CustomNotificationVisibleMaxCount = 3;
                            INotification notification = notificationService.CreateCustomNotification(notificationViewModel);
                            notification.ShowAsync();
                        }));
                }
                catch (Exception)
                {
                    ShowMessageBox(header, message);
                }
            }
        }
        #endregion
    }
}
