using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The jobs that call the maker's servers, run against their stand-ins (stubs/Servidores) at the
    /// addresses of the settings, as the program runs them.
    /// </summary>
    [Collection("Start")]
    public class ServerStandInTests
    {
        public ServerStandInTests()
        {
            StartFixture.SignIn();
            Servidores.Program.Arrancar();
        }

        /// <summary>
        /// As the subscription screen and then the client download screen: the agreement server lists
        /// the catalogue, the user subscribes to HOSTELERIA, the download screen offers it, and the
        /// agreement the server reads from its file is downloaded and saved as a new master agreement.
        /// </summary>
        [Fact]
        public void AnAgreementOfTheAgreementServerIsDownloadedAndSaved()
        {
            StartFixture.SignIn();
            var convenios = ContainerBootstrapper.Resolve<IConvenioService>();

            // SuscripcionConvenios: the server's agreements, the chosen one saved as subscribed.
            var hosteleria = convenios.GetConveniosWebSuscritosYNoSuscritos().Single(c => c.CodigoWebExterno == "c9900011");
            convenios.SaveConveniosWebDownloaderCliente(new[] { hosteleria });

            // DescargarConvenioClienteWeb: the subscribed agreements, one chosen; no stored agreement
            // has its Social Security code, so it is downloaded as a new one. (Validate's licence check
            // asks the licence web service, which refuses here; the testing configuration skips it.)
            var elegido = convenios.GetConveniosSuscritosDownloader().Single(c => c.CodigoWebExterno == "c9900011");
            Assert.Equal("99001115011981", elegido.CodigoRegistro);
            Assert.False(convenios.ExisteConvenio(elegido));
            var convenio = convenios.GetConvenioServerDownloader(elegido, null, null, true, false, null);
            convenios.SaveOrUpdate(convenio);

            var guardado = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<ConvenioMaestro>().Single(c => c.CodigoWebExterno == "c9900011");
            Assert.Equal("HOSTELERIA", guardado.Descripcion);
            Assert.Equal("2025", guardado.Anyo);
            Assert.Equal(1792, guardado.HorasTrabajoAnyo);
            Assert.Equal("99001115011981", guardado.ConvenioSeguridadSocial.Codigo);
            Assert.Equal(new[] { 201, 202, 203 }, guardado.ConceptosSalariales.Select(c => c.Codigo).OrderBy(c => c));
            Assert.Equal(new[] { "I Jefe de cocina", "III Camarero", "IV Ayudante de cocina" },
                guardado.Categorias.OrderBy(c => c.Codigo).Select(c => c.Descripcion));
        }

        /// <summary>
        /// An unattended process's error report, as HRInfinityService mails a batch the HR system refuses
        /// (that system has no stand-in): from the setting User to the setting ToEmail, through the SMTP
        /// server of system.net/mailSettings; the mail stand-in writes the message it receives to its folder.
        /// (The settings are read here as the service reads them into its static fields: in this test host
        /// those fields may have been read while another test's SOAP client had swapped the configuration.)
        /// </summary>
        [Fact]
        public void AnErrorReportIsMailedThroughTheConfiguredServer()
        {
            var carpeta = Servidores.Program.Carpeta("correo");
            var antes = Directory.GetFiles(carpeta);

            MailHelper.SendMailErrorInfo("Error al enviar. Id:7", "ERROR SEND", ConfigurationManager.AppSettings["User"], ConfigurationManager.AppSettings["ToEmail"]);

            var mensaje = File.ReadAllText(Directory.GetFiles(carpeta).Except(antes).Single());
            Assert.Contains("Subject: ERROR SEND", mensaje);
            Assert.Contains("From: nominas@localhost", mensaje);
            Assert.Contains("To: soporte@localhost", mensaje);
            Assert.Contains("Id:7", mensaje);
        }

        /// <summary>
        /// ListCertificado, as its edit screen saves and its list deletes: a new certificate's file is
        /// uploaded to the subcontractor gateway, which holds it under the account (NifRalrolio) by the
        /// serial it reads from it, and is saved with that serial; reopened, another file replaces it
        /// there; deleted on the list, it goes from the gateway and from the program. The gateway's
        /// refusals (a wrong password; a serial it no longer holds) come back as errors with its reason.
        /// </summary>
        [Fact]
        public void ACertificateIsUploadedReplacedAndDeletedOnTheSubcontractorGateway()
        {
            var certificados = ContainerBootstrapper.Resolve<ICertificadoDigitalService>();
            string primero = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "certificado1.pfx");
            string segundo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "certificado2.pfx");
            string cuenta = Path.Combine(Servidores.Program.Carpeta("netcontrata"), ConfigurationManager.AppSettings["NifRalrolio"]);
            const string Serial1 = "09DA887EB7E7C15C233E17F9BE66E3092E261E77", Serial2 = "3D4346D508B033F9EA5066D9E2E4B463FF37374E";

            CertificadoDto nuevo = certificados.NewDto();
            nuevo.Descripcion = "Certificado de la empresa";
            nuevo.NifCif = "B99000001";
            Assert.Contains("contraseña", Assert.Throws<Exception>(() => certificados.SubirCertificadoDigital(primero, "clave2", nuevo)).Message);
            nuevo.Serial = certificados.SubirCertificadoDigital(primero, "clave1", nuevo);
            Assert.Equal(Serial1, nuevo.Serial);
            Assert.Equal(File.ReadAllBytes(primero), File.ReadAllBytes(Path.Combine(cuenta, Serial1 + ".pfx")));
            nuevo = certificados.SaveOrUpdate(nuevo);

            CertificadoDto abierto = certificados.GetById(nuevo.Id);
            abierto.Serial = certificados.ModificarCertificadoDigital(segundo, "clave2", abierto);
            certificados.SaveOrUpdate(abierto);
            Assert.Equal(Serial2, certificados.GetById(nuevo.Id).Serial);
            Assert.False(File.Exists(Path.Combine(cuenta, Serial1 + ".pfx")));
            Assert.Equal(File.ReadAllBytes(segundo), File.ReadAllBytes(Path.Combine(cuenta, Serial2 + ".pfx")));

            certificados.Delete(nuevo.Id);
            Assert.False(File.Exists(Path.Combine(cuenta, Serial2 + ".pfx")));
            Assert.DoesNotContain(certificados.GetAll(), c => c.Id == nuevo.Id);
            Assert.Contains(Serial2, Assert.Throws<Exception>(() => certificados.EliminarCertificadoDigital(abierto)).Message);
        }
    }
}
