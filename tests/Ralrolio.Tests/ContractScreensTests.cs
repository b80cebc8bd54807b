using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using iTextSharp.text.pdf;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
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

        [Fact]
        public void TheExtensionNoticeScreenWritesTheMonthsExtensionsAsTheFormAndTheXmlFile()
        {
            TrabajadorListadoDto vence = ContratoQueVenceEnNoviembre("PRC", "B24680134", "44444444A");
            // The centre's CNAE line, as the company screen assigns one.
            using (var context = new RalrolioUnitOfWork())
            {
                context.Set<Ficha>().Find(vence.IdFichaReferida).DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial
                    .AddCodigoCnae(context.Set<LineaCodigoCNAE>().First(l => l.Codigo == "6210"));
                context.SaveChanges();
            }
            vence.Meses = 6;
            vence.IndicadorConvenioColectivo = true;
            var service = ContainerBootstrapper.Resolve<IContratoTrabajoService>();
            service.GenerarProrroga(new List<TrabajadorListadoDto> { vence });

            // As ComunicacionProrrogaContratoViewModel: the companies, the extensions starting in the month
            // of the ticked centre, the ticked ones written as the PDF forms and as the XML file.
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            EmpresaLaboralListadoDto listada = Assert.Single(listados.GetEmpresasCentros(), e => e.CodigoEmpresa == "PRC");
            Assert.Empty(listados.GetTrabajadoresConProrroga(listada.Centros, new DateTime(2026, 12, 1)));
            TrabajadorListadoDto fila = Assert.Single(listados.GetTrabajadoresConProrroga(listada.Centros, new DateTime(2026, 11, 1)));
            Assert.Equal(new DateTime(2026, 11, 4), fila.FechaInicioVto);
            var filas = new List<TrabajadorListadoDto> { fila };
            string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "h45_" + Guid.NewGuid().ToString("N"))).FullName;

            string pdf = service.GenerarNotificacionProrrogaPdf(filas, Path.Combine(carpeta, "Prorrogas.pdf"));
            Dictionary<string, string> campos = CamposPdf(pdf);
            Assert.Equal("44444444A", campos["NIFNIE_TRA"]);
            Assert.Equal("B24680134", campos["ID_EMPR"]);
            // The centre's activity (CNAE) by its code.
            Assert.Equal("6210", campos["Texto 11"]);
            // The extension: its ordinal, six months, 4 Nov 2026 - 3 May 2027; the contract from 4 May 2026.
            Assert.Equal("1ª", campos["Renglon7"]);
            Assert.Equal("6", campos["Renglon8"]);
            Assert.Equal("04/11/2026", campos["Renglon9"]);
            Assert.Equal("03/05/2027", campos["Renglon10"]);
            Assert.Equal("04/05/2026", campos["Renglon11"]);

            string xml = Path.Combine(carpeta, "Prorrogas.xml");
            service.GenerarNotificacionProrrogaXML(filas, xml);
            XElement prorroga = Assert.Single(XDocument.Load(xml).Root.Elements("PRORROGA_TIPO"));
            Assert.Equal("B24680134", prorroga.Descendants("CIF_NIF").Single().Value);
            Assert.Equal("402", prorroga.Descendants("CLAVE_CONTRATO").Single().Value);
            XElement generales = prorroga.Element("DATOS_GENERALES_PRORROGA");
            Assert.Equal("20261104", generales.Element("FECHA_INICIO").Value);
            Assert.Equal("20270503", generales.Element("FECHA_FIN").Value);
            Assert.Equal("S", generales.Element("INDICADOR_CONV_COL").Value);
            Assert.Equal("N", generales.Element("IND_EMPRESA_AAPP_UNIVERSIDAD").Value);
            // No discontinuity: the element is left out, not written "N".
            Assert.Null(generales.Element("INDICADOR_DISCONTINUIDAD"));
        }

        [Fact]
        public void TheMassContractScreenWritesTheNewHiresOfThePeriodAsOneXmlFileThatItsSchemaChecks()
        {
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("CTM", "B36925816");
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Pablo", "Vidal", "55555555K", new DateTime(2026, 3, 2), 402, new DateTime(2026, 9, 1));

            // As ContratoTrabajoMasivoViewModel: the companies, the ticked centre's records starting in the
            // period, the ticked ones' contract data as the chosen communication, the file, its check.
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            EmpresaLaboralListadoDto listada = Assert.Single(listados.GetEmpresasCentros(), e => e.CodigoEmpresa == "CTM");
            Assert.Empty(listados.GetTrabajadoresConNuevaContratacion(listada.Centros, new DateTime(2026, 4, 1), new DateTime(2026, 4, 30)));
            TrabajadorListadoDto fila = Assert.Single(listados.GetTrabajadoresConNuevaContratacion(listada.Centros, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31)));
            var service = ContainerBootstrapper.Resolve<IContratoTrabajoService>();
            ContratoTrabajoDto datos = service.GetDatosContrato(fila.Id, fila.IdFichaReferida);
            datos.TipoComunicacion = TipoComunicacionContratoEnum.InicioBase;
            var contratos = new List<ContratoTrabajoDto> { datos };
            string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "h45_" + Guid.NewGuid().ToString("N"))).FullName;

            string fichero = service.GenerarContratoTrabajoXml(contratos, carpeta);

            Assert.Equal(carpeta, Path.GetDirectoryName(fichero));
            Assert.StartsWith("Contrato_55555555K", Path.GetFileName(fichero));
            XElement contrato = Assert.Single(XDocument.Load(fichero).Root.Elements());
            Assert.Equal("CONTRATO_402", contrato.Name.LocalName);
            XElement persona = contrato.Element("DATOS_TRABAJADOR");
            Assert.EndsWith("55555555K", persona.Element("IDENTIFICADORPFISICA").Value);
            Assert.Equal("Pablo", persona.Element("NOMBRE_APELLIDOS").Element("NOMBRE").Value);
            Assert.Equal("19900615", persona.Element("FECHA_NACIMIENTO").Value);
            Assert.Equal(string.Empty, service.ValidarContratoTrabajoXml(fichero, contratos));

            // A file whose contract is of a kind the schema does not know is refused, naming it.
            File.WriteAllText(fichero, File.ReadAllText(fichero).Replace("CONTRATO_402", "CONTRATO_499"));
            Assert.Contains("CONTRATO_499", service.ValidarContratoTrabajoXml(fichero, contratos));
        }

        [Fact]
        public void TheMassContractScreenWritesATemporaryContract450InItsOwnSection()
        {
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("C45", "B45045044");
            WorkerTests.CreateWorkerWithContract(empresa, "Lucas", "Ferrer", "71717171C", new DateTime(2026, 3, 2), 450, new DateTime(2026, 9, 1));

            // As ContratoTrabajoMasivoViewModel: the ticked centre's new hire of March, its contract data, the file, its check.
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            EmpresaLaboralListadoDto listada = Assert.Single(listados.GetEmpresasCentros(), e => e.CodigoEmpresa == "C45");
            TrabajadorListadoDto fila = Assert.Single(listados.GetTrabajadoresConNuevaContratacion(listada.Centros, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31)));
            var service = ContainerBootstrapper.Resolve<IContratoTrabajoService>();
            ContratoTrabajoDto datos = service.GetDatosContrato(fila.Id, fila.IdFichaReferida);
            datos.TipoComunicacion = TipoComunicacionContratoEnum.InicioBase;
            var contratos = new List<ContratoTrabajoDto> { datos };
            string fichero = service.GenerarContratoTrabajoXml(contratos, Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "c450_" + Guid.NewGuid().ToString("N"))).FullName);

            // The 450 contract has its section, CONTRATO_450, which the schema knows.
            XElement contrato = Assert.Single(XDocument.Load(fichero).Root.Elements());
            Assert.Equal("CONTRATO_450", contrato.Name.LocalName);
            Assert.EndsWith("71717171C", contrato.Element("DATOS_TRABAJADOR").Element("IDENTIFICADORPFISICA").Value);
            Assert.Equal(string.Empty, service.ValidarContratoTrabajoXml(fichero, contratos));
        }

        [Fact]
        public void TheCallUpScreenWritesTheFixedDiscontinuousWorkersCallUpAndLeavesOutTheOthers()
        {
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("LLM", "B48260376");
            TrabajadorDto discontinuo = WorkerTests.CreateWorkerWithContract(empresa, "Rosa", "Mena", "66666666Q", new DateTime(2026, 1, 12), 300);
            WorkerTests.CreateWorkerWithContract(empresa, "Juan", "Mena", "77777777B", new DateTime(2026, 1, 12));
            WorkerTests.CreateWorkerWithContract(empresa, "Eva", "Mena", "88888888Y", new DateTime(2026, 1, 12), 300);

            // As LlamamientoFijoDiscontinuoViewModel: the companies, the ticked centre's records in service in
            // the month, both ticked with the call-up's dates typed in, the XML file written by the helper.
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            EmpresaLaboralListadoDto listada = Assert.Single(listados.GetEmpresasCentros(), e => e.CodigoEmpresa == "LLM");
            List<TrabajadorListadoDto> filas = listados.GetTrabajadores(listada.Centros, new DateTime(2026, 6, 1), false).ToList();
            Assert.Equal(3, filas.Count);
            foreach (TrabajadorListadoDto fila in filas)
            {
                fila.FechaInicio = new DateTime(2026, 6, 1);
                fila.FechaFin = new DateTime(2026, 9, 30);
                fila.IndicadorIncorporacionActividad = true;
            }
            string fichero = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "h45_" + Guid.NewGuid().ToString("N"))).FullName, "Llamamientos.xml");

            Assert.Equal(fichero, new ContratoTrabajoHelper(ContainerBootstrapper.Resolve<IContratoTrabajoService>()).GenerarLLamamientoXML(filas, fichero));

            // Only the fixed-discontinuous contracts (300) are called up.
            List<XElement> llamamientos = XDocument.Load(fichero).Root.Elements("LLAMAMIENTO_TIPO").ToList();
            Assert.Equal(new[] { "66666666Q", "88888888Y" }, llamamientos.Select(l => l.Element("DATOS_TRABAJADOR").Element("IDENTIFICADORPFISICA").Value).Select(n => n.Substring(n.Length - 9)).OrderBy(n => n));
            XElement llamamiento = llamamientos.First();
            XElement datos = llamamiento.Element("DATOS_LLAMAMIENTO");
            Assert.Equal("20260601", datos.Element("FECHA_INICIO").Value);
            Assert.Equal("20260930", datos.Element("FECHA_FIN").Value);
            Assert.Equal("S", datos.Element("IND_INCORPORA_ACTIVIDAD").Value);
            Assert.Equal(discontinuo.Id, filas.Single(f => f.NifCif == "66666666Q").Id);

            // The communication form of the same call-ups, one line per called-up record, headed by the company.
            string pdf = new ContratoTrabajoHelper(ContainerBootstrapper.Resolve<IContratoTrabajoService>()).GenerarLlamamientoPDF(filas, Path.ChangeExtension(fichero, ".pdf"));
            Dictionary<string, string> campos = CamposPdf(pdf);
            // Each page's fields are renamed with a suffix of their own, so that the merged pages keep their values.
            Func<string, string> campo = nombre => Assert.Single(campos, c => c.Key.StartsWith(nombre + "_")).Value;
            Assert.Equal("B48260376", campo("ID_EMPR"));
            // Row 1 is Texto46-50 (name, NIF, start, end, registration), row 2 Texto51-55: the two seasonal
            // workers; the open-ended contract (100) is left out, as in the XML.
            Assert.Equal(new[] { "66666666Q", "88888888Y" }, new[] { campo("Texto47"), campo("Texto52") }.OrderBy(n => n));
            Assert.Equal(new[] { "Eva", "Rosa" }, new[] { campo("Texto46"), campo("Texto51") }.Select(n => n.Split(' ').Last()).OrderBy(n => n));
            Assert.Equal(new[] { "01/06/2026", "30/09/2026", "01/06/2026", "30/09/2026" }, new[] { campo("Texto48"), campo("Texto49"), campo("Texto53"), campo("Texto54") });
            Assert.DoesNotContain("077777777B", campos.Values);
            Assert.DoesNotContain("77777777B", campos.Values);
        }

        [Fact]
        public void TheTrainingContractFormKeepsTheWorkersRepresentativesNifApartFromTheCompanyRepresentatives()
        {
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("CFR", "B51627384");
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Irene", "Pardo", "12121212D", new DateTime(2026, 3, 2), 421, new DateTime(2027, 3, 1));
            var service = ContainerBootstrapper.Resolve<IContratoTrabajoService>();
            // As the contract screen: the record's contract data (its centre has no telephone), the
            // training contract type chosen, the company's and the worker's representatives typed in.
            ContratoTrabajoDto datos = service.GetDatosContrato(trabajador.Id, trabajador.Fichas.Single().Id);
            datos.TipoContrato = TipoContratoEnum.TipoContratoEnum_Formacion;
            datos.NifRepresentanteEmpresa = "33445566W";
            datos.NifRepresentanteTrabajador = "77889900S";
            string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cfr_" + Guid.NewGuid().ToString("N"))).FullName;

            // The service's form and the helper's, each with the worker's representative on page 1
            // and the company's on the training agreement page.
            foreach (string pdf in new[]
            {
                service.GenerarContratoTrabajoPdf(datos, carpeta, "CFR", "1", "1", 1, TipoComunicacionContratoEnum.InicioBase),
                new ContratoTrabajoHelper(service).GenerarContratoTrabajoPdf(datos, carpeta, "CFR", "1", "2", 1, TipoComunicacionContratoEnum.InicioBase)
            })
            {
                Dictionary<string, string> campos = CamposPdf(pdf);
                Assert.Equal("77889900S", campos["Texto14"]);
                Assert.Equal("33445566W", campos["NIFNIE_2"]);
            }
        }

        [Fact]
        public void ATrainingContractWithoutTrainingHoursSendsTheTheoreticalTrainingFlag()
        {
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("CTF", "B62719315");
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Ines", "Roca", "62719305F", new DateTime(2026, 3, 2), 421, new DateTime(2027, 3, 1));
            var service = ContainerBootstrapper.Resolve<IContratoTrabajoService>();
            // The 421 contract's data with no training hours typed in, its theoretical training already received.
            ContratoTrabajoDto datos = service.GetDatosContrato(trabajador.Id, trabajador.Fichas.Single().Id);
            datos.IndicadorFormacionTeorica = true;
            Func<string> carpeta = () => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ctf_" + Guid.NewGuid().ToString("N"))).FullName;
            datos.TipoComunicacion = TipoComunicacionContratoEnum.ContratoModelo140;
            string deLaPantalla = new ContratoTrabajoHelper(service).GenerarContratoTrabajoXml(new List<ContratoTrabajoDto> { datos }, carpeta());
            datos.TipoComunicacion = TipoComunicacionContratoEnum.InicioBase;
            string delServicio = service.GenerarContratoTrabajoXml(new List<ContratoTrabajoDto> { datos }, carpeta());

            // No empty training hours: the flag says the training was received ("S").
            foreach (string fichero in new[] { deLaPantalla, delServicio })
            {
                XElement parcial = Assert.Single(XDocument.Load(fichero).Root.Elements()).Element("DATOS_CONTRATO_TIEMPO_PARCIAL");
                Assert.Equal(new string[] { null, "S" }, new[] { "HORAS_FORMACION", "INDIC_FORMACION_TEORICA" }.Select(e => parcial.Element(e)?.Value));
            }
        }

        [Fact]
        public void TheOpenEndedContractFormPrintsTheStoredTotalPayAndKeepsIt()
        {
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("CIP", "B62719307");
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Olga", "Prieto", "62719304Y", new DateTime(2026, 3, 2));
            var service = ContainerBootstrapper.Resolve<IContratoTrabajoService>();
            // As the contract screen: the record's contract data, open-ended, a total pay of 1500 typed in.
            ContratoTrabajoDto datos = service.GetDatosContrato(trabajador.Id, trabajador.Fichas.Single().Id);
            datos.TipoContrato = TipoContratoEnum.Indefinido;
            datos.ClausulasContrato.RetribucionTotal = "1500";
            string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cip_" + Guid.NewGuid().ToString("N"))).FullName;
            string pdf = new ContratoTrabajoHelper(service).GenerarContratoTrabajoPdf(datos, carpeta, "CIP", "1", "1", 1, TipoComunicacionContratoEnum.InicioBase);

            // The pay is printed as stored, and the screen's data still holds it.
            Assert.Equal("1500", CamposPdf(pdf)["Texto 39"]);
            Assert.Equal("1500", datos.ClausulasContrato.RetribucionTotal);
        }

        [Fact]
        public void TheExpiryListingGivesASecondCentreTheKeyOfItsOwnSender()
        {
            // A company whose main centre and second centre (with social security settings of its own)
            // are each sent by a sender of their own, as the centres' social security tab assigns them.
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("VSR", "B63636360");
            var empresas = ContainerBootstrapper.Resolve<IEmpresaLaboralService>();
            EmpresaLaboralDto dto = empresas.GetById(empresas.GetAll().Single(e => e.Codigo == "VSR").Id);
            dto.SelectedCentro = empresas.NewCentro(dto);
            dto.SelectedCentro.Codigo = "2";
            dto.SelectedCentro.Nombre = "CENTRO 2";
            empresas.SaveOrUpdate(dto);
            AutorizadoSistemaRedDto delPrincipal = SiltraScreensTests.NuevoAutorizado(), delSegundo = SiltraScreensTests.NuevoAutorizado();
            // Its worker, on the second centre, on a contract first expiring on 3 November 2026, under an
            // extension from 4 May 2026 whose end is not typed in yet.
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Marta", "Soler", "63636363D", new DateTime(2026, 5, 4), 402, new DateTime(2026, 11, 3));
            using (var context = new RalrolioUnitOfWork())
            {
                EmpresaLaboral laboral = context.Set<EmpresaLaboral>().Find(dto.Id);
                laboral.MainCentro.ConfiguracionSeguridadSocial.AssignAutorizadoSistemaRed(context.Set<AutorizadoSistemaRed>().Find(delPrincipal.Id));
                Centro segundo = laboral.Centros.Single(c => c.Codigo == "2");
                segundo.ConfiguracionSeguridadSocial.AssignAutorizadoSistemaRed(context.Set<AutorizadoSistemaRed>().Find(delSegundo.Id));
                Ficha ficha = context.Set<Ficha>().Find(trabajador.Fichas.Single().Id);
                ficha.DatosIdentificacion.CentroTrabajo = segundo;
                ProrrogaContrato prorroga = TrabajadorFactory.CreateProrroga();
                prorroga.Inicio = new DateTime(2026, 5, 4);
                ficha.DatosContrato.AddProrogaContrato(prorroga);
                context.SaveChanges();
            }

            // November 2026 lists the company with its second centre alone, under that centre's sender.
            EmpresaLaboralListadoDto listada = Assert.Single(ContainerBootstrapper.Resolve<IListadoService>().GetEmpresasCentrosConFechaVencimiento(DelMes, new DateTime(2026, 11, 1)),
                e => e.CodigoEmpresa == "VSR");
            CentroListadoDto centro = Assert.Single(listada.Centros);
            Assert.Equal("2 " + delSegundo.ClaveAutorizacion, centro.CodigoCentro + " " + centro.ClaveAutorizadoSistemaRed);
        }

        /// <summary>
        /// The form fields of a PDF by name, read from its pages' widgets (a merged copy keeps the
        /// widgets, not the form's catalogue entry).
        /// </summary>
        private static Dictionary<string, string> CamposPdf(string fichero)
        {
            var campos = new Dictionary<string, string>();
            var reader = new PdfReader(fichero);
            try
            {
                for (int pagina = 1; pagina <= reader.NumberOfPages; pagina++)
                {
                    PdfArray anotaciones = reader.GetPageN(pagina).GetAsArray(PdfName.Annots);
                    for (int i = 0; anotaciones != null && i < anotaciones.Size; i++)
                    {
                        PdfDictionary widget = anotaciones.GetAsDict(i);
                        PdfDictionary campo = widget.Get(PdfName.T) != null ? widget : widget.GetAsDict(PdfName.Parent);
                        if (campo == null || campo.GetAsString(PdfName.T) == null) continue;
                        PdfObject valor = PdfReader.GetPdfObject(campo.Get(PdfName.V));
                        campos[campo.GetAsString(PdfName.T).ToUnicodeString()] = valor is PdfString texto ? texto.ToUnicodeString() : valor?.ToString();
                    }
                }
            }
            finally
            {
                reader.Close();
            }
            return campos;
        }
    }
}
