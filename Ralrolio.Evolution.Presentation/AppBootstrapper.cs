using System;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Evolution.Presentation.ViewModels;
using Unity;

namespace Ralrolio.Evolution.Presentation
{
    /// <summary>
    /// The start: the core container set-up registers every part's services; the screens add
    /// what only the desktop has (windows, notifications, restricters) and the screens by class
    /// name, which the menu's Action values name; then the database is readied, the seeded
    /// administrator signed in (a stand-in for the suite's sign-in) and the shell is shown.
    /// </summary>
    public class AppBootstrapper : BootstrapperBase
    {
        public AppBootstrapper()
        {
            Initialize();
        }

        protected override void Configure()
        {
            IUnityContainer container = ContainerBootstrapper.Container;
            container.RegisterInstance<IWindowManager>(new WindowManager());
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance<INotificationService>(new NotificationService());
            container.RegisterType<IRestrictersChecker, RestrictersChecker>();
            ContainerBootstrapper.RegisterAllByName(typeof(DXDockingScreen));
            ContainerBootstrapper.RegisterAllByName(typeof(IRestricter));
        }

        protected override object GetInstance(Type service, string key)
        {
            return ContainerBootstrapper.Container.Resolve(service, key);
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            ContainerBootstrapper.InitializeDatabase();
            ContainerBootstrapper.Resolve<RalrolioAuthenticationProvider>().SignInSeededAdministrator();
            DisplayRootViewFor<ShellViewModel>();
        }
    }
}
