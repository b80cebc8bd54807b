using System;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;

namespace Ralrolio.Core.Infraestructure.Utils.Threading
{
    /// <summary>
    /// Runs work on the user interface thread.
    /// </summary>
    public interface IDispatcher : ILifetimeDependency
    {
        void Invoke(Action callback);

        TResult Invoke<TResult>(Func<TResult> callback);

        /// <summary>
        /// True while a WPF application is running in this process.
        /// </summary>
        bool ExistSystemWindowsApplicationCurrent();
    }
}
