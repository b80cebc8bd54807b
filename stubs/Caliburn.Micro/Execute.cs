// Stand-in for Caliburn.Micro written for this project: runs work on the UI thread when the WPF half has found one, else inline.
using System;

namespace Caliburn.Micro
{
    public static class Execute
    {
        /// <summary>
        /// Runs the action on the UI thread and waits for it; inline when there is no UI thread.
        /// </summary>
        public static void OnUIThread(this Action action)
        {
            PlatformProvider.Current.OnUIThread(action);
        }
    }

    /// <summary>
    /// What the non-UI types need from the platform. Without WPF nothing is shown, so work runs
    /// inline and views are never loaded nor closed here; the WPF half installs its own provider
    /// when the bootstrapper, the window manager or the view binder is first used.
    /// </summary>
    internal interface IPlatformProvider
    {
        void OnUIThread(Action action);

        /// <summary>Calls loaded once the view is loaded, then ready once it has been laid out.</summary>
        void WhenLoaded(object view, Action loaded, Action ready);

        /// <summary>Closes the view if it is a window; false when it is not one.</summary>
        bool CloseView(object view, bool? dialogResult);
    }

    internal static class PlatformProvider
    {
        public static IPlatformProvider Current = new NoUiPlatformProvider();

        private sealed class NoUiPlatformProvider : IPlatformProvider
        {
            public void OnUIThread(Action action)
            {
                action();
            }

            public void WhenLoaded(object view, Action loaded, Action ready)
            {
            }

            public bool CloseView(object view, bool? dialogResult)
            {
                return false;
            }
        }
    }
}
