using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using iTextSharp.text.pdf;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The contract screens written for the menu entries that opened nothing, followed through
    /// their service calls in their order, on companies and workers the tests make.
    /// </summary>
    [Collection("Start")]
    public class ContractScreensTests
    {
        private const TipoFechaNotificacionEnum DelMes = TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_SinFechaDeVencimiento;

        /// <summary>
        /// A temporary contract (402) from 4 May 2026 that first expires on 3 November 2026, its
        /// record given the contract key; the row of the extension screen's grid for November.
        /// </summary>
        private static TrabajadorListadoDto ContratoQueVenceEnNoviembre(string codigo, string nifCif, string nif)
        {
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre(codigo, nifCif);
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Marta", "Soler", nif, new DateTime(2026, 5, 4), 402, new DateTime(2026, 11, 3));
            using (var context = new RalrolioUnitOfWork())
            {
                context.Set<Ficha>().Find(trabajador.Fichas.Single().Id).DatosContrato.DatosContratoAfiliacion.ClaveContratacion = "402";
                context.SaveChanges();
            }
            // As GeneracionProrrogaContratoViewModel lists them: the companies, then the ticked centre's records, of the month.
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            EmpresaLaboralListadoDto listada = Assert.Single(listados.GetEmpresasCentrosConFechaBaja(DelMes, new DateTime(2026, 11, 1)), e => e.CodigoEmpresa == codigo);
            return Assert.Single(listados.GetTrabajadoresConFechaBaja(listada.Centros, DelMes, new DateTime(2026, 11, 1)));
        }

        [Fact]
        public void TheExtensionScreenListsTheContractExpiringInTheMonthAndAddsItsNextExtension()
        {
            TrabajadorListadoDto fila = ContratoQueVenceEnNoviembre("PRG", "B13579248", "33333333P");
            // The grid shows the record's key, which the extension keeps.
            Assert.Equal("402", fila.ClaveContratacion);
            fila.Meses = 6;
            var service = ContainerBootstrapper.Resolve<IContratoTrabajoService>();

            service.GenerarProrroga(new List<TrabajadorListadoDto> { fila });

            using (var context = new RalrolioUnitOfWork())
            {
                DatosContrato contrato = context.Set<Ficha>().Find(fila.IdFichaReferida).DatosContrato;
                ProrrogaContrato prorroga = Assert.Single(contrato.HistoricoDeProrrogas);
                // The day after the first expiry, six months on less a day: 4 Nov 2026 - 3 May 2027.
                Assert.Equal("1ª", prorroga.Prorroga);
                Assert.Equal(new DateTime(2026, 11, 4), prorroga.Inicio);
                Assert.Equal(new DateTime(2027, 5, 3), prorroga.Vencimiento.Value.Date);
                Assert.Equal(6, prorroga.Meses);
                Assert.Equal("402", contrato.DatosContratoAfiliacion.ClaveContratacion);
            }

            // May 2027 lists the record again (its extension expires then); negative months typed in
            // the grid count as none: the second extension is of its ten days only, 4 - 13 May 2027.
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            EmpresaLaboralListadoDto listada = Assert.Single(listados.GetEmpresasCentrosConFechaBaja(DelMes, new DateTime(2027, 5, 1)), e => e.CodigoEmpresa == "PRG");
            fila = Assert.Single(listados.GetTrabajadoresConFechaBaja(listada.Centros, DelMes, new DateTime(2027, 5, 1)));
            fila.Meses = -2;
            fila.Dias = 10;
            service.GenerarProrroga(new List<TrabajadorListadoDto> { fila });
            using (var context = new RalrolioUnitOfWork())
            {
                ProrrogaContrato segunda = context.Set<Ficha>().Find(fila.IdFichaReferida).DatosContrato.HistoricoDeProrrogas.Single(p => p.Prorroga == "2ª");
                Assert.Equal(0, segunda.Meses);
                Assert.Equal(new DateTime(2027, 5, 4), segunda.Inicio);
                Assert.Equal(new DateTime(2027, 5, 13), segunda.Vencimiento.Value.Date);
            }
        }
    }
}
