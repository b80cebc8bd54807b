using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Xunit;

namespace Ralrolio.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheContainerOfTheStartServesTheMenuAndThePayrollServices()
        {
            Assert.IsType<MenuProvider>(ContainerBootstrapper.Resolve<IMenuProvider>());
            Assert.IsType<PorcentajeIRPFService>(ContainerBootstrapper.Resolve<IPorcentajeIRPFService>());
        }
    }
}
