using System;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Xunit;

namespace Ralrolio.Tests
{
    [Collection("Start")]
    public class AffiliationTests
    {
        [Fact]
        public void TheHireMovementOfAWorkerIsStoredAndWrittenToTheAFIFileAsItsRecords()
        {
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("AF1", "B76543214");
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Marta", "Lopez", "11111111H", new DateTime(2026, 2, 2));
            var service = ContainerBootstrapper.Resolve<IMovimientoAfiliacionService>();
            Assert.IsType<MovimientoAfiliacionService>(service);

            AFIDto alta = service.CrearMovimientoAfiliacion(trabajador.Id, trabajador.Fichas.Single().Id,
                TipoMovimientoAfiliacionEnum.MA, null, null, null, null, null, "28001234011981", null, null);

            FABDto fab = Assert.Single(alta.DatosTrabajadores).FechasAltaBaja;
            Assert.StartsWith("FABMA 0120260202", fab.ToString());
            Assert.Equal(alta.Id, service.GetById(alta.Id).Id);

            string directorio = Path.Combine(Path.GetTempPath(), "ralrolio_afi_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directorio);
            var autorizado = new AutorizadoSistemaRedDto { ClaveAutorizacion = "1234", DirectorioFicherosAfi = directorio };
            string fichero = service.CrearFicheroMovimientoAfiliacion(new[] { alta }, "123", autorizado);

            string[] lineas = File.ReadAllLines(fichero);
            Assert.StartsWith("ETIAFI91WS123", lineas.First());
            Assert.StartsWith("ETFAFI91WS123", lineas.Last());
            Assert.Contains(alta.IdentificadorEmpresa.ToString(), lineas);
            Assert.Contains(fab.ToString(), lineas);
        }

        [Fact]
        public void DeletingAWorkerDeletesItsAffiliationMovements()
        {
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("AF2", "B12345674");
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Pablo", "Ruiz", "11111111H", new DateTime(2026, 1, 12));
            var service = ContainerBootstrapper.Resolve<IMovimientoAfiliacionService>();
            AFIDto alta = service.CrearMovimientoAfiliacion(trabajador.Id, trabajador.Fichas.Single().Id,
                TipoMovimientoAfiliacionEnum.MA, null, null, null, null, null, "28001234011981", null, null);

            ContainerBootstrapper.Resolve<ITrabajadorService>().Delete(trabajador.Id);

            Assert.Null(ContainerBootstrapper.Resolve<IMovimientoAfiliacionService>().GetById(alta.Id));
        }
    }
}
