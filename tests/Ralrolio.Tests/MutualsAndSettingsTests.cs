using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The mutuals' list (EditableListMutuasAccidente) editing a stored row, and the subcontractor
    /// gateway's certificate upload (ListCertificado) with the settings the program ships (010's App.config).
    /// </summary>
    [Collection("Start")]
    public class MutualsAndSettingsTests
    {
        /// <summary>
        /// As the list does: New gives a row of NewDto, Save sends it to SaveOrUpdate and the rows are read
        /// again (GetAll); that loaded row is edited (name, postcode, the province chosen in its lookup) and
        /// saved again, and the rows read back hold the edit (one row of code 992, not two).
        /// </summary>
        [Fact]
        public void AMutualIsSavedEditedOnItsListAndReadBack()
        {
            StartFixture.SignIn();
            var mutuas = ContainerBootstrapper.Resolve<IMutuaAccidenteService>();
            var nueva = mutuas.NewDto();
            nueva.Codigo = "992";
            nueva.Nombre = "Mutua Norte";
            mutuas.SaveOrUpdate(nueva);

            var fila = mutuas.GetAll().Single(m => m.Codigo == "992");
            fila.Nombre = "Mutua Norte y Sur";
            fila.CodigoPostal = "28001";
            var provincias = ContainerBootstrapper.Resolve<IProvinciaService>();
            fila.Provincia = provincias.GetById(provincias.GetAll().Single(p => p.Codigo == "28").Id);
            mutuas.SaveOrUpdate(fila);

            var leida = mutuas.GetAll().Single(m => m.Codigo == "992");
            Assert.Equal(fila.Id, leida.Id);
            Assert.Equal("Mutua Norte y Sur", leida.Nombre);
            Assert.Equal("28001", leida.CodigoPostal);
            Assert.Equal("28", leida.Provincia.Codigo);
        }

        /// <summary>
        /// ListCertificado's upload with NifRalrolio as 010's App.config ships it: the gateway stand-in
        /// holds certificado1.pfx (password clave1) under that account by its serial, and the list's delete
        /// takes it away again. An empty setting is refused by the gateway ("Falta el CIF de la cuenta").
        /// </summary>
        [Fact]
        public void ACertificateIsUploadedWithTheShippedSettings()
        {
            StartFixture.SignIn();
            Servidores.Program.Arrancar();
            string programa = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "Ralrolio.Evolution.Presentation", "App.config");
            string enviado = (string)XDocument.Load(programa).Descendants("appSettings").Elements("add").Single(a => (string)a.Attribute("key") == "NifRalrolio").Attribute("value");
            string delTest = Ajustar("NifRalrolio", enviado);
            try
            {
                var certificados = ContainerBootstrapper.Resolve<ICertificadoDigitalService>();
                CertificadoDto nuevo = certificados.NewDto();
                nuevo.Descripcion = "Certificado de la contrata";
                nuevo.NifCif = "B99000001";
                nuevo.Serial = certificados.SubirCertificadoDigital(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "certificado1.pfx"), "clave1", nuevo);
                // certificado1.pfx's serial, read by the gateway with clave1; held in netcontrata/<shipped NifRalrolio>/.
                Assert.Equal("09DA887EB7E7C15C233E17F9BE66E3092E261E77", nuevo.Serial);
                string guardado = Path.Combine(Servidores.Program.Carpeta("netcontrata"), enviado, nuevo.Serial + ".pfx");
                Assert.True(File.Exists(guardado));
                certificados.EliminarCertificadoDigital(nuevo);
                Assert.False(File.Exists(guardado));
            }
            finally
            {
                Ajustar("NifRalrolio", delTest);
            }
        }

        /// <summary>
        /// Gives the running program a setting's value, as its configuration file would, and returns the one it had.
        /// Under Mono the settings are read each time from the configuration the process loaded once
        /// (RefreshSection reloads nothing), so the value is set there.
        /// </summary>
        internal static string Ajustar(string clave, string valor)
        {
            object sistema = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var configuracion = (System.Configuration.Configuration)sistema.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sistema);
            string antes = configuracion.AppSettings.Settings[clave].Value;
            configuracion.AppSettings.Settings[clave].Value = valor;
            return antes;
        }
    }
}
