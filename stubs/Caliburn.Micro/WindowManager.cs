// Stand-in for Caliburn.Micro written for this project: shows a view model in a window or dialog, keeping the two in step (activation, closing).
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        /// <summary>Shows the model's view modally; returns the dialog result.</summary>
        bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null);

        void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        private static readonly ConditionalWeakTable<Window, object> Dialogs = new ConditionalWeakTable<Window, object>();

        public WindowManager()
        {
            XamlPlatformProvider.Install();
        }

        internal static bool IsDialog(Window window)
        {
            return Dialogs.TryGetValue(window, out _);
        }

        public virtual bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = CreateWindow(rootModel, true, context, settings);
            Dialogs.Add(window, null);
            return window.ShowDialog();
        }

        public virtual void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CreateWindow(rootModel, false, context, settings).Show();
        }

        /// <summary>
        /// The located view, in a window of its own unless it is one; settings name window
        /// properties to set.
        /// </summary>
        protected virtual Window CreateWindow(object rootModel, bool isDialog, object context, IDictionary<string, object> settings)
        {
            var view = ViewLocator.LocateForModel(rootModel, null, context);
            var window = view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
            // In this stub, the owner is only the active window. Caliburn.Micro falls back to the
            // application's MainWindow when no window is active.
            var owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w != window);
            if (owner != null && (isDialog || window != view))
            {
                window.Owner = owner;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else if (window != view)
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            ViewModelBinder.Bind(rootModel, window, context);
            // In this stub, the title is bound to DisplayName even when a Window view already sets
            // a plain Title. Caliburn.Micro binds it only when the title is empty.
            if (rootModel is IHaveDisplayName && !BindingOperations.IsDataBound(window, Window.TitleProperty))
                window.SetBinding(Window.TitleProperty, nameof(IHaveDisplayName.DisplayName));
            foreach (var setting in settings ?? new Dictionary<string, object>())
                window.GetType().GetProperty(setting.Key)?.SetValue(window, setting.Value, null);

            new WindowConductor(rootModel, window);
            return window;
        }

        /// <summary>
        /// Activates the model with its window, asks it before the window closes, deactivates it
        /// when the window closes and closes the window when the model is closed elsewhere.
        /// </summary>
        private sealed class WindowConductor
        {
            private readonly object model;
            private readonly Window window;
            private bool closedByWindow;
            private bool closingByModel;
            private bool mayClose;

            public WindowConductor(object model, Window window)
            {
                this.model = model;
                this.window = window;
                ScreenExtensions.TryActivate(model);
                if (model is IDeactivate deactivatable)
                {
                    window.Closed += OnWindowClosed;
                    deactivatable.Deactivated += OnModelDeactivated;
                }
                if (model is IGuardClose)
                    window.Closing += OnWindowClosing;
            }

            private void OnWindowClosing(object sender, CancelEventArgs e)
            {
                if (e.Cancel || closingByModel || mayClose)
                    return;
                var asked = false;
                bool? answer = null;
                ((IGuardClose)model).CanClose(canClose =>
                {
                    if (!asked)
                        answer = canClose;
                    else if (canClose)
                    {
                        // A late answer: the window was kept open meanwhile, so close it now.
                        mayClose = true;
                        window.Close();
                    }
                });
                asked = true;
                e.Cancel = answer != true;
            }

            private void OnWindowClosed(object sender, System.EventArgs e)
            {
                window.Closed -= OnWindowClosed;
                window.Closing -= OnWindowClosing;
                if (closingByModel)
                    return;
                closedByWindow = true;
                ((IDeactivate)model).Deactivate(true);
            }

            private void OnModelDeactivated(object sender, DeactivationEventArgs e)
            {
                if (!e.WasClosed)
                    return;
                ((IDeactivate)model).Deactivated -= OnModelDeactivated;
                if (closedByWindow)
                    return;
                closingByModel = true;
                window.Close();
            }
        }
    }
}
