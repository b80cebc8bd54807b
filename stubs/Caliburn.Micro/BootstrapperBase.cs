// Stand-in for Caliburn.Micro written for this project: starts the framework with the WPF application and shows the root view model.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    public abstract class BootstrapperBase
    {
        private readonly bool useApplication;
        private bool initialized;

        protected BootstrapperBase(bool useApplication = true)
        {
            this.useApplication = useApplication;
        }

        protected Application Application { get; set; }

        /// <summary>
        /// Registers the assemblies for view location, runs Configure and hooks the application's
        /// start, exit and unhandled exceptions.
        /// </summary>
        public void Initialize()
        {
            if (initialized)
                return;
            initialized = true;
            XamlPlatformProvider.Install();
            foreach (var assembly in SelectAssemblies())
                if (assembly != null && !AssemblySource.Instance.Contains(assembly))
                    AssemblySource.Instance.Add(assembly);
            Configure();
            if (!useApplication)
                return;
            Application = Application.Current;
            Application.Startup += OnStartup;
            Application.Exit += OnExit;
            Application.DispatcherUnhandledException += OnUnhandledException;
        }

        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { Assembly.GetEntryAssembly() };
        }

        protected virtual void Configure()
        {
        }

        /// <summary>Resolves a service; the window manager and concrete types need no container.</summary>
        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service == typeof(IWindowManager) ? typeof(WindowManager) : service);
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected virtual void OnExit(object sender, EventArgs e)
        {
        }

        protected virtual void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
        }

        /// <summary>Shows the view model resolved through GetInstance in the main window.</summary>
        protected void DisplayRootViewFor(Type viewModelType, IDictionary<string, object> settings = null)
        {
            var windowManager = (IWindowManager)GetInstance(typeof(IWindowManager), null);
            windowManager.ShowWindow(GetInstance(viewModelType, null), null, settings);
        }

        protected void DisplayRootViewFor<TViewModel>(IDictionary<string, object> settings = null)
        {
            DisplayRootViewFor(typeof(TViewModel), settings);
        }
    }
}
