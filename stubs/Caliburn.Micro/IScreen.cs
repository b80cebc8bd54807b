// Stand-in for Caliburn.Micro written for this project: the screen lifecycle contracts.
using System;
using System.ComponentModel;

namespace Caliburn.Micro
{
    public interface IHaveDisplayName
    {
        string DisplayName { get; set; }
    }

    public interface IActivate
    {
        bool IsActive { get; }

        void Activate();

        event EventHandler<ActivationEventArgs> Activated;
    }

    public interface IDeactivate
    {
        void Deactivate(bool close);

        event EventHandler<DeactivationEventArgs> Deactivated;
    }

    public interface IClose
    {
        /// <summary>Closes through the parent conductor, or closes the window showing it.</summary>
        void TryClose(bool? dialogResult = null);
    }

    public interface IGuardClose : IClose
    {
        /// <summary>Calls back with whether it may close now.</summary>
        void CanClose(Action<bool> callback);
    }

    public interface IChild
    {
        object Parent { get; set; }
    }

    /// <summary>
    /// Something that can be shown in a view; the view binder and the window manager attach it.
    /// </summary>
    public interface IViewAware
    {
        void AttachView(object view, object context = null);

        object GetView(object context = null);
    }

    public interface IScreen : IHaveDisplayName, IActivate, IDeactivate, IGuardClose, INotifyPropertyChanged
    {
    }

    public class ActivationEventArgs : EventArgs
    {
        /// <summary>True on the first activation, which also initialized the screen.</summary>
        public bool WasInitialized { get; set; }
    }

    public class DeactivationEventArgs : EventArgs
    {
        public bool WasClosed { get; set; }
    }

    public static class ScreenExtensions
    {
        public static void TryActivate(object potentialActivatable)
        {
            (potentialActivatable as IActivate)?.Activate();
        }

        public static void TryDeactivate(object potentialDeactivatable, bool close)
        {
            (potentialDeactivatable as IDeactivate)?.Deactivate(close);
        }
    }
}
