namespace Ralrolio.Core.Presentation.Threading
{
    using System;
    using System.Windows.Threading;

    using Ralrolio.Core.Infraestructure.Utils.Threading;

    /// <summary>
    ///     Dispatcher implementation that uses System.Windows.Threading.Dispatcher to
    ///     dispath Actions using Invoke or BeginInvoke methods.
    /// </summary>
    public class Dispatcher : IDispatcher
    {
        /// <summary>
        ///     corresponde a la propiedad Invoke de System.Windows.Threading.Dispatcher
        /// </summary>
        public void Invoke(Action callback)
        {
            // Blocks until the callback runs on the UI thread; Application.Current must not be
            // null.
            System.Windows.Application.Current.Dispatcher.Invoke(callback);
        }

        /// <summary>
        ///     corresponde a la propiedad Invoke de System.Windows.Threading.Dispatcher
        /// </summary>
        public TResult Invoke<TResult>(Func<TResult> callback)
        {
            return System.Windows.Application.Current.Dispatcher.Invoke(callback);
        }

        /// <summary>
        ///     indica si existe System.Windows.Application.Current
        /// </summary>
        public bool ExistSystemWindowsApplicationCurrent()
        {
            return System.Windows.Application.Current != null;
        }
    }
}
