// Stand-in for Caliburn.Micro written for this project: a screen with its lifecycle (initialize once, activate, deactivate, close) and its views.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Caliburn.Micro
{
    public class Screen : PropertyChangedBase, IScreen, IChild, IViewAware
    {
        private static readonly object DefaultContext = new object();
        private readonly Dictionary<object, WeakReference> views = new Dictionary<object, WeakReference>();
        private string displayName;
        private object parent;
        private bool isActive;

        public Screen()
        {
            displayName = GetType().FullName;
        }

        public virtual string DisplayName
        {
            get => displayName;
            set
            {
                displayName = value;
                NotifyOfPropertyChange(nameof(DisplayName));
            }
        }

        /// <summary>The conductor that holds this screen, if any.</summary>
        public virtual object Parent
        {
            get => parent;
            set
            {
                parent = value;
                NotifyOfPropertyChange(nameof(Parent));
            }
        }

        public bool IsActive
        {
            get => isActive;
            private set
            {
                isActive = value;
                NotifyOfPropertyChange(nameof(IsActive));
            }
        }

        public bool IsInitialized { get; private set; }

        public event EventHandler<ActivationEventArgs> Activated;

        public event EventHandler<DeactivationEventArgs> Deactivated;

        void IActivate.Activate()
        {
            if (IsActive)
                return;
            var initializing = !IsInitialized;
            if (initializing)
            {
                IsInitialized = true;
                OnInitialize();
            }
            IsActive = true;
            OnActivate();
            Activated?.Invoke(this, new ActivationEventArgs { WasInitialized = initializing });
        }

        void IDeactivate.Deactivate(bool close)
        {
            // An inactive screen that was shown once still runs its close.
            if (!IsActive && !(IsInitialized && close))
                return;
            // This stub raises no AttemptingDeactivation event before deactivating, unlike
            // Caliburn.Micro's Screen.
            IsActive = false;
            OnDeactivate(close);
            Deactivated?.Invoke(this, new DeactivationEventArgs { WasClosed = close });
            if (close)
                views.Clear();
        }

        /// <summary>Runs once, before the first activation.</summary>
        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate(bool close)
        {
        }

        public virtual void CanClose(Action<bool> callback)
        {
            callback(true);
        }

        public virtual void TryClose(bool? dialogResult = null)
        {
            Execute.OnUIThread(() =>
            {
                if (Parent is IConductor conductor)
                {
                    conductor.DeactivateItem(this, true);
                    return;
                }
                foreach (var view in views.Values.Select(v => v.Target).Where(v => v != null).ToList())
                    if (PlatformProvider.Current.CloseView(view, dialogResult))
                        return;
            });
        }

        void IViewAware.AttachView(object view, object context)
        {
            // Attaching a view here runs no OnViewAttached hook and raises no ViewAttached event,
            // unlike Caliburn.Micro.
            views[context ?? DefaultContext] = new WeakReference(view);
            PlatformProvider.Current.WhenLoaded(view, () => OnViewLoaded(view), () => OnViewReady(view));
        }

        /// <summary>The view attached for the context (the window for a screen the window manager shows).</summary>
        public virtual object GetView(object context = null)
        {
            return views.TryGetValue(context ?? DefaultContext, out var view) ? view.Target : null;
        }

        protected virtual void OnViewLoaded(object view)
        {
        }

        /// <summary>Called after the loaded view has been laid out.</summary>
        protected virtual void OnViewReady(object view)
        {
        }
    }
}
