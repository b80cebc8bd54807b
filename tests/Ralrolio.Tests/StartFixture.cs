using System.Data.Entity;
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
        }

        /// <summary>
        /// Signs in as the program's start does: the seeded administrator.
        /// </summary>
        public static RalrolioUserDto SignIn()
        {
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
