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
        /// An unattended process's error report (HRInfinityService) is mailed through the SMTP server
        /// of system.net/mailSettings; the mail stand-in writes the message it receives to its folder.
        /// </summary>
        [Fact]
        public void AnErrorReportIsMailedThroughTheConfiguredServer()
        {
            var carpeta = Servidores.Program.Carpeta("correo");
            var antes = Directory.GetFiles(carpeta);

            MailHelper.SendMailErrorInfo("Error al enviar. Id:7", "ERROR SEND", "ralrolio@example.com", "soporte@example.com");

            var mensaje = File.ReadAllText(Directory.GetFiles(carpeta).Except(antes).Single());
            Assert.Contains("Subject: ERROR SEND", mensaje);
            Assert.Contains("To: soporte@example.com", mensaje);
            Assert.Contains("Id:7", mensaje);
        }
    }
}
