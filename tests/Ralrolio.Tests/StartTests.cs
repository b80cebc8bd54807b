using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Xunit;

namespace Ralrolio.Tests
{
    [Collection("Start")]
    public class StartTests
    {
        // Named in the README: served here only by the application server (Remote*), or declared and
        // called by nothing.
        private static readonly string[] ServedOnlyByTheApplicationServer =
        {
            "IAsientoContableLaboralService", "INetContrataService", "IBonusService", "IDatosAtrasoService", "IDatosLiquidacionService",
            "ILecturaFicheroCalculosService", "IDeclaracionService", "IMovimientoAfiliacionService", "IImportEmpresaLaboralService",
            "IImportInssLaboralService", "ICuadroMandosService", "ITramoService"
        };

        [Fact]
        public void TheContainerOfTheStartServesEveryServiceOfTheSuiteAndThePayrollWithALocalClass()
        {
            var unserved = new List<string>();
            foreach (Type service in new[] { typeof(IMenuProvider), typeof(IPorcentajeIRPFService) }.Select(t => t.Assembly)
                         .SelectMany(a => a.GetTypes())
                         .Where(t => t.IsInterface && !t.ContainsGenericParameters && t.Namespace != null && t.Namespace.Contains(".Services.Interfaces")
                                     && !ServedOnlyByTheApplicationServer.Contains(t.Name)))
            {
                try
                {
                    object served = ContainerBootstrapper.Container.Resolve(service, null);
                    if (served.GetType().Name.StartsWith("Remote", StringComparison.Ordinal)) unserved.Add(service.Name + ": " + served.GetType().Name);
                }
                catch (Exception e)
                {
                    unserved.Add(service.Name + ": " + e.Message);
                }
            }
            Assert.Empty(unserved);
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
