using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data.Entity;
using System.Reflection;
using System.Xml.Linq;
using System.Linq;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralrolio.Tests
{
    /// <summary>
    /// The tests' start: once per run the test database is made afresh and seeded as the program's
    /// start does. The principal belongs to the test's thread, so each test signs in itself.
    /// </summary>
    public class StartFixture
    {
        public StartFixture()
        {
            // As the start's container set-up (AppBootstrapper.Configure) does: the services publish through it.
            ContainerBootstrapper.Container.RegisterInstance<IEventAggregator>(new EventAggregator());
            Database.Delete("name=Ralrolio");
            ContainerBootstrapper.InitializeDatabase();
            KeepTheTestSettings();
        }

        /// <summary>
        /// The seed rewrites PopulationMode in the configuration file and reloads appSettings; under Mono's test
        /// host that reload reads another file and loses the test configuration's other settings (the SILTRA
        /// folders), which the program, run as itself, keeps. They are put back as the test configuration gives them.
        /// </summary>
        private static void KeepTheTestSettings()
        {
            // Under Mono, the first SOAP client the process makes (the advisor desk's or the licence's)
            // hands the configuration over to System.Web's, which does not read the test host's
            // configuration file (the agreement server's endpoint, the mail settings): it is put back.
            var sistema = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            if (sistema != null && sistema.GetValue(null)?.GetType().Name == "HttpConfigurationSystem")
                sistema.SetValue(null, Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true));
            NameValueCollection settings = ConfigurationManager.AppSettings;
            var file = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(settings, false);
            foreach (XElement setting in file.Descendants("appSettings").Elements("add"))
                if (settings[(string)setting.Attribute("key")] == null) settings.Set((string)setting.Attribute("key"), (string)setting.Attribute("value"));
        }

        /// <summary>
        /// Signs in as the program's start does: the seeded administrator.
        /// </summary>
        public static RalrolioUserDto SignIn()
        {
            KeepTheTestSettings();
            return ContainerBootstrapper.Resolve<RalrolioAuthenticationProvider>().SignInSeededAdministrator();
        }

        /// <summary>
        /// Chooses the company as the shell does: one of those the signed-in user may open.
        /// </summary>
        public static EmpresaSelectableDto ChooseCompany(int empresaId)
        {
            EmpresaSelectableDto empresa = ContainerBootstrapper.Resolve<IEmpresaService>().GetAllEmpresas().Single(e => e.Id == empresaId);
            ContainerBootstrapper.Resolve<IRalrolioAuthenticationProvider>().SetCurrentUserSelectedEmpresa(empresa);
            return empresa;
        }
    }

    [CollectionDefinition("Start")]
    public class StartCollection : ICollectionFixture<StartFixture>
    {
    }
}
