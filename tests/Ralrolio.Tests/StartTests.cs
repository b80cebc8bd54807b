using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Xunit;

namespace Ralrolio.Tests
{
    [Collection("Start")]
    public class StartTests
    {
        [Fact]
        public void TheContainerOfTheStartServesTheMenuAndThePayrollServices()
        {
            Assert.IsType<MenuProvider>(ContainerBootstrapper.Resolve<IMenuProvider>());
            Assert.IsType<PorcentajeIRPFService>(ContainerBootstrapper.Resolve<IPorcentajeIRPFService>());
        }

        [Fact]
        public void TheStartSignsInTheSeededAdministratorWithItsRolesPermissions()
        {
            RalrolioUserDto user = StartFixture.SignIn();

            Assert.Equal("useradmin", user.UserName);
            Assert.Same(user, ContainerBootstrapper.Resolve<IRalrolioAuthenticationProvider>().GetCurrentUser());
            Assert.True(ContainerBootstrapper.Resolve<IAuthorizationManager>().HasPermission("AcessoListadoAvisosVencimientos"));
        }
    }
}
