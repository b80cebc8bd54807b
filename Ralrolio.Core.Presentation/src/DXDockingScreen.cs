using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Presentation.Menu;
using Caliburn.Micro;
using DevExpress.Xpf.Core;

namespace Ralrolio.Core.Presentation
{
    /// <summary>
    /// A screen shown as a document of the docking shell: it knows its key, its conductor and the
    /// action that closes it, and answers the toolbar (new, save, delete, print).
    /// </summary>
    public partial class DXDockingScreen : Screen, IDXDockingScreen
    {
        private bool editDisabledByPermissions;
        private bool isLoading;

        public DXDockingScreen()
        {
            ScreenKey = GetType().ToString();
        }

        /// <summary>
        /// Identifies the open tab; the conductor also finds a screen by its type name.
        /// </summary>
        public virtual string ScreenKey { get; set; }

        /// <summary>
        /// The docking conductor that holds this screen, if any.
        /// </summary>
        public DevExpressConductorOneActive<IScreen> Conductor => Parent as DevExpressConductorOneActive<IScreen>;

        /// <summary>
        /// What closes this tab in the shell; handed on to the screens this one opens.
        /// </summary>
        public Action<IScreen> CloseAction { get; private set; }

        public bool EditDisabledByPermissions {
            get => editDisabledByPermissions;
            set {
                editDisabledByPermissions = value;
                NotifyOfPropertyChange(nameof(EditDisabledByPermissions));
            }
        }

        /// <summary>
        /// True while RunWithLoading runs work; the view shows its loading indicator meanwhile.
        /// </summary>
        public bool IsLoading {
            get => isLoading;
            private set {
                isLoading = value;
                NotifyOfPropertyChange(nameof(IsLoading));
            }
        }

        public void SetCloseAction(Action<IScreen> closeAction) {
            CloseAction = closeAction;
        }

        /// <summary>
        /// Asked before the tab closes; fromMainWindow when the whole window is closing.
        /// </summary>
        public virtual bool CanCloseTab(bool fromMainWindow = false) {
            return true;
        }

        /// <summary>
        /// Called once the conductor has closed the tab.
        /// </summary>
        public virtual void OnCustomClose() {
        }

        public virtual bool Validate() {
            return true;
        }

        public virtual bool Save() {
            return Validate();
        }

        public virtual void New() {
        }

        protected virtual void Delete(BaseDto dto, bool security = false) {
        }

        /// <summary>
        /// The entries of the toolbar's video button.
        /// </summary>
        public IList<ContextMenuOption> VideoItems { get; set; }

        /// <summary>
        /// Fills VideoItems; a screen with tutorials of its own declares its entries.
        /// </summary>
        protected virtual void InitializeVideoItems() {
            VideoItems = new List<ContextMenuOption>();
        }

        public virtual bool IsVideoTutorialViewModel => false;

        public virtual void OpenVideoTutorial(string title) {
        }

        /// <summary>
        /// The address of the tutorial video of a screen title, under the appSetting VideoTutorialesUrl;
        /// null when no address is set.
        /// </summary>
        public Uri SeleccionarVideo(string titulo) {
            var url = System.Configuration.ConfigurationManager.AppSettings["VideoTutorialesUrl"];
            return string.IsNullOrEmpty(url) || string.IsNullOrEmpty(titulo) ? null : new Uri(new Uri(url), Uri.EscapeDataString(titulo));
        }

        /// <summary>
        /// The option chosen from the toolbar's affiliation (AFI) menu.
        /// </summary>
        public virtual void GenerarAfi(string opcion) {
        }

        /// <summary>
        /// The option chosen from the toolbar's internet menu.
        /// </summary>
        public virtual void ExecuteNetContrata(string opcion) {
        }

        public virtual void ExportXML() {
        }

        /// <summary>
        /// The company the user works on in this screen, for the activity of the user.
        /// </summary>
        protected virtual string GetEmpresaUserActivity() {
            return null;
        }

        public virtual string GetExcelFileName(string extension) {
            return GetType().Name + extension;
        }

        public T RunWithLoading<T>(Func<T> func, SplashScreenLock splashScreenLock = SplashScreenLock.LoadingContent) {
            IsLoading = true;
            try {
                return func();
            }
            finally {
                IsLoading = false;
            }
        }

        public void RunWithLoading(Action action, SplashScreenLock splashScreenLock = SplashScreenLock.LoadingContent) {
            RunWithLoading<object>(() => { action(); return null; }, splashScreenLock);
        }

        /// <summary>
        /// Runs the action on a worker thread, showing the loading indicator; waits for it unless
        /// wait is false, when the indicator goes once the action ends.
        /// </summary>
        public void RunBackgroundTaskWithLoading(Action action, SplashScreenLock splashScreenLock = SplashScreenLock.LoadingContent, bool wait = true) {
            if (wait) {
                RunWithLoading(() => Task.Run(action).GetAwaiter().GetResult(), splashScreenLock);
                return;
            }
            IsLoading = true;
            Task.Run(action).ContinueWith(task => IsLoading = false);
        }
    }
}
