using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The call-up of fixed-discontinuous workers when none is ticked, and the mass company
    /// certificate of a worker with two records in the month, followed through their screens' calls.
    /// </summary>
    [Collection("Start")]
    public class CallUpAndCertificateTests
    {
        private static string Carpeta()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "h58_" + Guid.NewGuid().ToString("N"))).FullName;
        }

        [Fact]
        public void TheCallUpOfAnOpenEndedWorkerOnlyWritesNoFile()
        {
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("L58", "B58580010");
            WorkerTests.CreateWorkerWithContract(empresa, "Rosa", "Vidal", "58580001J", new DateTime(2026, 1, 12), 300);
            TrabajadorDto indefinido = WorkerTests.CreateWorkerWithContract(empresa, "Juan", "Vidal", "58580002Z", new DateTime(2026, 1, 12));

            // As LlamamientoFijoDiscontinuoViewModel: the ticked centre's records in service in June (both
            // workers), only the open-ended one (contract 100) ticked with its dates, then the PDF and the XML
            // asked for in the contracts folder under the screen's name.
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            EmpresaLaboralListadoDto listada = Assert.Single(listados.GetEmpresasCentros(), e => e.CodigoEmpresa == "L58");
            List<TrabajadorListadoDto> filas = listados.GetTrabajadores(listada.Centros, new DateTime(2026, 6, 1), false).ToList();
            Assert.Equal(2, filas.Count);
            TrabajadorListadoDto marcada = filas.Single(f => f.Id == indefinido.Id);
            marcada.FechaInicio = new DateTime(2026, 6, 1);
            marcada.FechaFin = new DateTime(2026, 9, 30);
            var seleccionados = new List<TrabajadorListadoDto> { marcada };
            var helper = new ContratoTrabajoHelper(ContainerBootstrapper.Resolve<IContratoTrabajoService>());
            string carpeta = Carpeta();

            // No ticked contract is a discontinuous one: neither writes a file (no empty form, no empty
            // <LLAMAMIENTOS />) and both give back no path, on which the screen says FicheroNoCreado.
            Assert.Null(helper.GenerarLlamamientoPDF(seleccionados, Path.Combine(carpeta, "Llamamientos__202606.pdf")));
            Assert.Null(helper.GenerarLLamamientoXML(seleccionados, Path.Combine(carpeta, "Llamamientos__202606.xml")));
            Assert.Empty(Directory.GetFiles(carpeta));
        }

        [Fact]
        public void TheMassCertificateOfAWorkerWithTwoRecordsInTheMonthCertifiesBothLeavings()
        {
            // Nora: record 1 from 15 April to 10 June, record 2 (the screen's contract change) from 20 to 30 June.
            var trabajadores = ContainerBootstrapper.Resolve<ITrabajadorService>();
            TrabajadorDto nora = WorkerPayrollTests.TrabajadorDelCentroDeEjemplo("Nora", "58580003S", new DateTime(2026, 4, 15), 1800m);
            trabajadores.ModificarBaja(nora.Id, new DateTime(2026, 6, 10), new DatosBajaDto { Causa = "Fin de contrato" });
            FichaDto nueva = trabajadores.DuplicateFicha(trabajadores.GetById(nora.Id));
            nueva.DatosContrato.FechaAlta = new DateTime(2026, 6, 20);
            nueva.DatosContrato.FechaBaja = null;
            trabajadores.SaveFicha(nora.Id, nueva);
            trabajadores.ModificarBaja(nora.Id, new DateTime(2026, 6, 30), new DatosBajaDto { Causa = "Fin de contrato" });

            // As CertificadoEmpresaMasivoViewModel: June's records of the ticked centres, one row each (two for
            // Nora), both ticked; ExportData loads each row's SAE certificate of the month and writes one XML.
            var junio = new DateTime(2026, 6, 1);
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            var service = ContainerBootstrapper.Resolve<ICertificadoEmpresaService>();
            List<TrabajadorListadoDto> filas = listado.GetTrabajadores(listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList(), junio, false)
                .Where(x => x.Id == nora.Id).ToList();
            Assert.Equal(2, filas.Select(f => f.IdFichaReferida).Distinct().Count());
            const TipoModeloCertificadoEmpresaEnum tipo = TipoModeloCertificadoEmpresaEnum.SAE;
            List<CertificadoEmpresaDto> certificados = filas.Select(t => service.GetDatosCertificadoEmpresa(t.IdEmpresa, t.IdCentro, t.Id, t.IdFichaReferida,
                new CertificadoEmpresaDto { CalculoBases = TipoCalculoBasesCertificadoEmpresaEnum.CalculoAutomatico, PeridoViewModel = junio }.WithDiasCertificado(tipo), false, tipo)).ToList();
            string fichero = Path.Combine(Carpeta(), "CertificadoEmpresa.xml");
            service.GenerarCertificadoEmpresaXml(certificados, fichero);

            // Both leavings are certified, each with its record's start: 15/04 - 10/06 and 20/06 - 30/06.
            List<XElement> datos = XDocument.Load(fichero).Root.Elements("Cuenta_cotizacion").SelectMany(c => c.Elements("Datos_Trabajador")).ToList();
            Assert.Equal(new[] { "20260415 20260610", "20260620 20260630" },
                datos.Select(d => d.Element("FechaAltaEmpresa").Value + " " + d.Element("FechaSuspensionExtincion").Value).OrderBy(s => s));
        }
    }
}
