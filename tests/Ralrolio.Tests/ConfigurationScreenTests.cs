using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The users' and the preferences' screens (EditUserViewModel, EditPreferenciaViewModel)
    /// followed through their service calls, in their order.
    /// </summary>
    [Collection("Start")]
    public class ConfigurationScreenTests
    {
        [Fact]
        public void ANewUserIsGivenARoleAndItsNameIsThenTaken()
        {
            StartFixture.SignIn();
            var usuarios = ContainerBootstrapper.Resolve<IRalrolioUserService>();
            var admin = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<RalrolioRole>().Single(r => r.Name == "Admin");
            // ListUser.New, then the edit screen's fields and the role chosen from GetRoles.
            var usuario = usuarios.NewDto();
            usuario.UserName = "gestor91";
            usuario.Name = "Gestor de prueba";
            usuario.Password = "clave91";
            usuario.RepeatedPassword = "clave91";
            usuario.Role = usuarios.GetRoles().Single(r => r.Id == admin.Id);
            // CheckBeforeSave: a free name.
            Assert.False(usuarios.UsernameExists("gestor91"));
            var guardado = usuarios.SaveOrUpdate(usuario);

            Assert.Equal(admin.Id, usuarios.GetById(guardado.Id).Role.Id);
            // A second new user of that name is refused by the screen.
            Assert.True(usuarios.UsernameExists("gestor91"));
        }

        [Fact]
        public void ARoleIsNamedOnItsScreenAndOfferedByThatName()
        {
            StartFixture.SignIn();
            // ListRole.New opens EditRole on NewDto; the name typed in, saved; the list shows it.
            var roles = ContainerBootstrapper.Resolve<IRoleService>();
            var rol = roles.NewDto();
            rol.Name = "Nóminas";
            rol = roles.SaveOrUpdate(rol);
            Assert.Equal("Nóminas", roles.GetAll().Single(r => r.Id == rol.Id).Name);

            // Reopened from the list and renamed; the users' screen offers it under that name.
            rol = roles.GetById(rol.Id);
            rol.Name = "Nóminas y seguros sociales";
            roles.SaveOrUpdate(rol);
            Assert.Equal("Nóminas y seguros sociales", ContainerBootstrapper.Resolve<IRalrolioUserService>().GetRoles().Single(r => r.Id == rol.Id).Name);
        }

        [Fact]
        public void ThePreferencesAreSavedAndReadBackWithTheLicenceKeyStoredEncrypted()
        {
            StartFixture.SignIn();
            var preferencias = ContainerBootstrapper.Resolve<IPreferenciaService>();
            var preferencia = preferencias.GetPreferenciasComun();
            var licencia = preferencia.LicenciaProductoLaboral;
            preferencia.NifAsesoria = "B00000091";
            preferencia.RazonSocialAsesoria = "Asesoría de prueba";
            preferencia.LicenciaProductoLaboral = "CLAVE-DE-PRUEBA";
            preferencias.SaveOrUpdate(preferencia);
            try
            {
                var leida = preferencias.GetPreferenciasComun();
                Assert.Equal("Asesoría de prueba", leida.RazonSocialAsesoria);
                Assert.Equal("CLAVE-DE-PRUEBA", leida.LicenciaProductoLaboral);
                // As stored: encrypted.
                Assert.NotEqual("CLAVE-DE-PRUEBA", ContainerBootstrapper.Resolve<IPreferenciaService>().GetPreferenciasComunEntity().LicenciaProductoLaboral);
            }
            finally
            {
                // The key as it was, for the tests that follow.
                var leida = preferencias.GetPreferenciasComun();
                leida.LicenciaProductoLaboral = licencia;
                preferencias.SaveOrUpdate(leida);
            }
        }
    }
}
