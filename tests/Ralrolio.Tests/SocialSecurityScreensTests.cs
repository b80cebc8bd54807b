using System;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The social-security file screens written for the menu entries that opened nothing, followed
    /// through their service calls in their order.
    /// </summary>
    [Collection("Start")]
    public class SocialSecurityScreensTests
    {
        private static int claves = 2000;

        /// <summary>A sender with its AFI folder, given to the only centre of the company.</summary>
        private static AutorizadoSistemaRedDto AutorizadoDe(EmpresaSelectableDto empresa)
        {
            var service = ContainerBootstrapper.Resolve<IAutorizadoSistemaRedService>();
            AutorizadoSistemaRedDto autorizado = service.NewDto();
            autorizado.ClaveAutorizacion = (++claves).ToString();
            autorizado.NombreTitularAutorizacion = "Autorizado de pruebas";
            autorizado.DirectorioInstalacionSiltra = Path.Combine(Path.GetTempPath(), "siltra_" + Guid.NewGuid().ToString("N"));
            autorizado.DirectorioFicherosAfi = Directory.CreateDirectory(Path.Combine(autorizado.DirectorioInstalacionSiltra, "AFI")).FullName;
            autorizado.TipoEnvioSiltra = service.GetTiposEnvioSiltra().Single(t => t.Value == TipoEnvioAutorizadoSistemaSiltraEnum.Practicas);
            autorizado = service.SaveOrUpdate(autorizado);
            using (var context = new RalrolioUnitOfWork())
            {
                context.Set<EmpresaLaboral>().Single(e => e.Empresa.Id == empresa.Id).MainCentro.ConfiguracionSeguridadSocial
                    .AssignAutorizadoSistemaRed(context.Set<AutorizadoSistemaRed>().Find(autorizado.Id));
                context.SaveChanges();
            }
            return autorizado;
        }

        [Fact]
        public void TheAFIFileScreenListsTheMonthsMovementsOfItsSenderAndWritesTheChosenOnesAsSent()
        {
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("AFF", "B24681357");
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Elena", "Ruiz", "11111111H", new DateTime(2026, 2, 2));
            AutorizadoSistemaRedDto autorizado = AutorizadoDe(empresa);
            var service = ContainerBootstrapper.Resolve<IMovimientoAfiliacionService>();
            // The hire, made by the movements screen today (no period given: dated now).
            AFIDto alta = service.CrearMovimientoAfiliacion(trabajador.Id, trabajador.Fichas.Single().Id,
                TipoMovimientoAfiliacionEnum.MA, null, null, null, null, null, "28001234011981", null, null);

            StartFixture.SignIn();
            // As GeneracionFicheroMovimientoAfiliacionViewModel: the sender chosen among the listed ones,
            // the month's movements of its centres listed, the ticked ones written by the helper.
            AutorizadoSistemaRedDto elegido = ContainerBootstrapper.Resolve<IFicheroSiltraService>().GetAutorizadosSistemaRed().Single(a => a.Id == autorizado.Id);
            AFIListDto fila = Assert.Single(service.GetMovimientosAfiliacion(DateTime.Today, elegido.Id));
            Assert.Equal(alta.Id, fila.Movimiento.Id);
            Assert.Equal(trabajador.Fichas.Single().Numero, fila.NumeroFicha);
            // A month with no movement lists none: the screen then says no worker is chosen and writes nothing.
            Assert.Empty(service.GetMovimientosAfiliacion(DateTime.Today.AddMonths(-2), elegido.Id));

            string fichero = new MovimientoAfiliacionHelper(service).CrearFicheroMovimientoAfiliacion(new[] { fila.Movimiento }, "123", elegido);

            Assert.Equal(elegido.DirectorioFicherosAfi, Path.GetDirectoryName(fichero));
            string[] lineas = File.ReadAllLines(fichero);
            // Header, the company identifier and the worker's records, footer: "W0" + "12" + "3", the key to 8 digits.
            Assert.StartsWith("ETIAFI97W0123" + elegido.ClaveAutorizacion.PadLeft(8, '0'), lineas.First());
            Assert.Contains(alta.IdentificadorEmpresa.ToString(), lineas);
            Assert.Contains(lineas, l => l.StartsWith("FABMA 0120260202"));
            // Footer: one worker (one company identifier), and every line counted, the footer's own included.
            Assert.EndsWith("00001" + lineas.Length.ToString().PadLeft(8, '0') + "   ", lineas.Last());
            Assert.Equal(EstadoEnum.Enviado, service.GetById(alta.Id).Estado);
        }

        [Fact]
        public void AnAFIFileThatCannotBeWrittenLeavesItsMovementsUnsent()
        {
            // The sender's AFI folder is gone when the file is written: the write fails, so the hire stays unsent and is listed again.
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("AFG", "B24681357");
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Pablo", "Soto", "33333333P", new DateTime(2026, 2, 2));
            AutorizadoSistemaRedDto autorizado = AutorizadoDe(empresa);
            var service = ContainerBootstrapper.Resolve<IMovimientoAfiliacionService>();
            AFIDto alta = service.CrearMovimientoAfiliacion(trabajador.Id, trabajador.Fichas.Single().Id,
                TipoMovimientoAfiliacionEnum.MA, null, null, null, null, null, "28001234011981", null, null);

            StartFixture.SignIn();
            AutorizadoSistemaRedDto elegido = ContainerBootstrapper.Resolve<IFicheroSiltraService>().GetAutorizadosSistemaRed().Single(a => a.Id == autorizado.Id);
            AFIListDto fila = Assert.Single(service.GetMovimientosAfiliacion(DateTime.Today, elegido.Id));
            Directory.Delete(elegido.DirectorioFicherosAfi);

            Assert.ThrowsAny<IOException>(() => new MovimientoAfiliacionHelper(service).CrearFicheroMovimientoAfiliacion(new[] { fila.Movimiento }, "123", elegido));
            Assert.NotEqual(EstadoEnum.Enviado, service.GetById(alta.Id).Estado);
        }
    }
}
