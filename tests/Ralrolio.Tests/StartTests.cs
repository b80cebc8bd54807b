/*
 * Checks what the program's start sets up, against the database the shared Start fixture builds
 * once per run. One test resolves every service interface of two application assemblies from the
 * container and expects a local class for each. Others sign in the seeded administrator, run the
 * seed again, and check the super administrator named by the settings. The last reads the built
 * WPF assembly with Mono.Cecil to find its screens, then checks that the administrator holds the
 * access permission of each menu entry that opens one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Cecil;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters;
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
            "ILecturaFicheroCalculosService", "IImportInssLaboralService", "ICuadroMandosService", "ITramoService"
        };

        [Fact]
        public void TheContainerOfTheStartServesEveryServiceOfTheSuiteAndThePayrollWithALocalClass()
        {
            // Failures are gathered rather than asserted one by one, so a single run reports every
            // unserved interface.
            var unserved = new List<string>();
            // Interfaces come from the assemblies of IMenuProvider and IPorcentajeIRPFService.
            // Only non-generic ones in a namespace containing ".Services.Interfaces" are kept,
            // minus the names listed above.
            foreach (Type service in new[] { typeof(IMenuProvider), typeof(IPorcentajeIRPFService) }.Select(t => t.Assembly)
                         .SelectMany(a => a.GetTypes())
                         .Where(t => t.IsInterface && !t.ContainsGenericParameters && t.Namespace != null && t.Namespace.Contains(".Services.Interfaces")
                                     && !ServedOnlyByTheApplicationServer.Contains(t.Name)))
            {
                try
                {
                    // A null name asks for the default registration; if resolution throws, the
                    // catch below records the message and the loop goes on.
                    object served = ContainerBootstrapper.Container.Resolve(service, null);
                    // A resolved class whose name begins with "Remote" counts as unserved, because
                    // it is not a local class.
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
            // The provider must hold the very instance the sign-in returned, not an equal copy.
            Assert.Same(user, ContainerBootstrapper.Resolve<IRalrolioAuthenticationProvider>().GetCurrentUser());
            Assert.True(ContainerBootstrapper.Resolve<IAuthorizationManager>().HasPermission("AcessoListadoAvisosVencimientos"));
        }

        [Fact]
        public void TheSeedRunAgainFindsTheAdministratorItWroteAndAddsNoOther()
        {
            using (var context = new RalrolioUnitOfWork())
            {
                // Runs the seed's updater again over the database already seeded; it must find the
                // existing administrator and not insert a second one.
                new UserPermissionsUpdater().Update(context);

                Assert.Single(context.Set<RalrolioUser>().Where(u => u.UserName == "useradmin").ToList());
            }
        }

        [Fact]
        public void TheSuperAdministratorIsTheOneTheSettingsName()
        {
            // The cached super administrator is cleared before the check and again after the
            // settings are restored, so no value built from the adjusted settings outlives this
            // test.
            PropertyInfo construido = typeof(SuperAdminProvider).GetProperty("SuperAdminUser", BindingFlags.Static | BindingFlags.NonPublic);
            // Ajustar returns the previous setting, which the finally block writes back. The hash
            // is made from the same password and user name the check then passes.
            string usuario = MutualsAndSettingsTests.Ajustar("SuperAdminUserName", "superadmin");
            string hash = MutualsAndSettingsTests.Ajustar("SuperAdminHashedPassword", AuthenticationUtils.CalculateHash("clave", "superadmin"));
            construido.SetValue(null, null);
            try
            {
                Assert.True(ContainerBootstrapper.Resolve<IRalrolioAuthenticationProvider>().IsSuperAdmin("superadmin", "clave"));
            }
            finally
            {
                MutualsAndSettingsTests.Ajustar("SuperAdminUserName", usuario);
                MutualsAndSettingsTests.Ajustar("SuperAdminHashedPassword", hash);
                construido.SetValue(null, null);
            }
        }

        [Fact]
        public void TheStartsSignInGivesTheAdministratorTheAccessOfEveryMenuEntryWhoseScreenIsInTheBuild()
        {
            StartFixture.SignIn();
            var authorization = ContainerBootstrapper.Resolve<IAuthorizationManager>();
            ISet<string> screens = ScreensInTheBuild();

            // Keeps only entries whose action names a screen found in the build and that require a
            // non-empty access permission.
            List<MenuOptionDto> entries = Flatten(ContainerBootstrapper.Resolve<IMenuProvider>().GetMenuOptionsWithChildrens())
                .Where(m => m.Action != null && screens.Contains(m.Action) && !string.IsNullOrEmpty(m.AccesoPermission)).ToList();

            // Guards against a pass with nothing checked, for example when no screen could be read
            // from the assembly.
            Assert.NotEmpty(entries);
            Assert.Empty(entries.Where(m => !authorization.HasPermission(m.AccesoPermission)).Select(m => m.Action + ": " + m.AccesoPermission));
        }

        private static IEnumerable<MenuOptionDto> Flatten(IEnumerable<MenuOptionDto> options)
        {
            // Walks the tree depth-first, each parent before its children; a null child list
            // counts as empty.
            return (options ?? Enumerable.Empty<MenuOptionDto>()).SelectMany(m => new[] { m }.Concat(Flatten(m.Childrens)));
        }

        /// <summary>
        /// The screens the start registers by name (AppBootstrapper: the concrete DXDockingScreen
        /// classes of the loaded parts), read from the built 009 assembly's metadata: its WPF types
        /// don't load under Mono.
        /// </summary>
        private static ISet<string> ScreensInTheBuild()
        {
            // Swaps the test project's path segment for the WPF project's, so
            // …/tests/Ralrolio.Tests/bin/Debug/ becomes
            // …/Ralrolio.Evolution.Laboral.Presentation.WPF/bin/Debug/.
            string dir = AppDomain.CurrentDomain.BaseDirectory.Replace(Path.Combine("tests", "Ralrolio.Tests"), "Ralrolio.Evolution.Laboral.Presentation.WPF");
            // Base types that live in referenced assemblies resolve from that folder.
            var resolver = new DefaultAssemblyResolver();
            resolver.AddSearchDirectory(dir);
            using (ModuleDefinition module = ModuleDefinition.ReadModule(Path.Combine(dir, "Ralrolio.Evolution.Laboral.Presentation.WPF.dll"), new ReaderParameters { AssemblyResolver = resolver }))
                return new HashSet<string>(module.Types.Where(t => t.IsClass && !t.IsAbstract && IsScreen(t)).Select(t => t.Name));
        }

        private static bool IsScreen(TypeDefinition type)
        {
            try
            {
                // Climbs the base-type chain. Resolve returns null when a type cannot be found,
                // which ends the loop.
                for (TypeReference b = type.BaseType; b != null; b = b.Resolve()?.BaseType)
                    if (b.GetElementType().FullName == "Ralrolio.Core.Presentation.DXDockingScreen") return true;
            }
            catch (AssemblyResolutionException)
            {
                // a WPF base type (a view): no screen
            }
            // No DXDockingScreen was found among the ancestors.
            return false;
        }
    }
}
