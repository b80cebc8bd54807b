/*
 * Base screen that sets IsLoading around a piece of work so a view can show a loading indicator.
 * Both overloads run the work synchronously on the calling thread.
 */
using System;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Presentation.ViewModels.Dialogs
{
    /// <summary>
    /// A dialog that shows a loading indicator (IsLoading) while it runs a long task.
    /// </summary>
    public abstract class ScreenWithLoadingViewModel : Screen
    {
        private bool isLoading;

        public bool IsLoading
        {
            get { return isLoading; }
            set
            {
                isLoading = value;
                NotifyOfPropertyChange(() => IsLoading);
            }
        }

        public T RunWithLoading<T>(Func<T> func)
        {
            IsLoading = true;
            try
            {
                return func();
            }
            finally
            {
                // Runs even when func throws, so the indicator never stays on after a failure.
                // IsLoading is one flag, not a counter: in nested calls, the inner call switches
                // it off while the outer one is still running.
                IsLoading = false;
            }
        }

        public void RunWithLoading(Action action)
        {
            // Wraps the action in a function with a dummy result so both overloads share one
            // try/finally.
            RunWithLoading(() => { action(); return true; });
        }
    }
}
