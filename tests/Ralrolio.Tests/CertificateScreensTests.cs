using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using iTextSharp.text.pdf;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Laboral.Application.Dto.Impresos;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Impresos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Impresos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Impresos;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Reports;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The certificate and official-form screens written for the menu entries that opened nothing,
    /// followed through their service calls in their order.
    /// </summary>
    [Collection("Start")]
    public class CertificateScreensTests
    {
        private static string Carpeta()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "certificados_" + Guid.NewGuid().ToString("N"))).FullName;
        }

        [Fact]
        public void TheCompanyCertificateScreenWritesTheRecordsBasesAsTheAgencysXmlAndReadsItsReply()
        {
            // A worker of the sample worker's centre, on her agreement and regime, group 1, 1,500.00 a month (key F).
            StartFixture.SignIn();
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Trabajador selina = repositoryFactory.GetAll<Trabajador>().First(t => t.Nombre == "Selina");
            Ficha modelo = selina.UltimaFicha();
            EmpresaSelectableDto empresaElegida = StartFixture.ChooseCompany(selina.Empresa.Empresa.Id);
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresaElegida, "Celia", "Prueba", "23456789D", new DateTime(2026, 9, 1));
            Trabajador entidad = repositoryFactory.GetById<Trabajador>(trabajador.Id);
            Ficha ficha = entidad.UltimaFicha();
            ficha.DatosIdentificacion.CentroTrabajo = modelo.DatosIdentificacion.CentroTrabajo;
            ficha.DatosIdentificacion.ConvenioColectivo = ficha.DatosIdentificacion.CentroTrabajo.Convenios.First();
            ficha.DatosContrato.Tarifa = 1;
            ficha.DatosContrato.DatosContratoAfiliacion = ficha.DatosContrato.DatosContratoAfiliacion ?? TrabajadorFactory.CreateDatosAfiliacion();
            ficha.DatosContrato.DatosContratoAfiliacion.RegimenSS = repositoryFactory.GetAll<Regimen>().First(r => r.CodigoSeguridadSocial == "0111");
            ficha.DatosIrpf.PorcentajeAplicado = 18;
            ficha.DatosConceptosSalariales.AddConceptoSalarialTrabajador(TrabajadorFactory.CreateConceptoSalarialTrabajador(
                repositoryFactory.GetAll<ConceptoSalarial>().Where(c => c.Codigo == 2).OrderBy(c => c.Id).First(), ClaveCalculoConceptoSalarial.F, 1500m, 0, null));
            repositoryFactory.SaveOrUpdate(entidad);
            IList<Nomina> nominas = new[] { 9, 10, 11 }.Select(m => WorkerPayrollTests.Calcular(trabajador.Id, new DateTime(2026, m, 1))).ToList();
            // She leaves on 30 November: the certificate's reference date.
            entidad = repositoryFactory.GetById<Trabajador>(trabajador.Id);
            entidad.UltimaFicha().DatosContrato.FechaBaja = new DateTime(2026, 11, 30);
            repositoryFactory.SaveOrUpdate(entidad);
            trabajador = ContainerBootstrapper.Resolve<ITrabajadorService>().GetById(trabajador.Id);

            // As CertificadoEmpresaViewModel: the company, its centre, the worker and her record
            // chosen, the SAE model chosen, the certificate loaded, its bases read, the XML written.
            var service = ContainerBootstrapper.Resolve<ICertificadoEmpresaService>();
            int empresaId = trabajador.Empresa.Empresa.Id;
            CentroListDto centro = ContainerBootstrapper.Resolve<IEmpresaLaboralService>().GetCentrosByEmpresa(empresaId).Single(c => c.Id == modelo.DatosIdentificacion.CentroTrabajo.Id);
            Assert.Contains(ContainerBootstrapper.Resolve<ITrabajadorService>().GetTrabajadoresByEmpresaCentro(new EmpresaDto { Id = empresaId }, new CentroDto { Id = centro.Id }), t => t.Id == trabajador.Id);
            FichaListDto fichaElegida = trabajador.Fichas.Single();
            const TipoModeloCertificadoEmpresaEnum tipo = TipoModeloCertificadoEmpresaEnum.SAE;
            CertificadoEmpresaDto datos = service.GetDatosCertificadoEmpresa(empresaId, centro.Id, trabajador.Id, fichaElegida.Id,
                new CertificadoEmpresaDto { CalculoBases = TipoCalculoBasesCertificadoEmpresaEnum.CalculoAutomatico }.WithDiasCertificado(tipo), false, tipo);
            datos.Trabajador.LineasBaseCotizacion = new ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto>(
                service.GetBasesCotizadas(trabajador.Id, fichaElegida.Id, datos, false, tipo));
            // 180 days back from 30 November: from 1 June, so the three months, 30 days each.
            Assert.Equal(new[] { 11, 10, 9 }, datos.Trabajador.LineasBaseCotizacion.Select(l => l.PeriodoBaseCotizacion.Value.Month));
            string fichero = Path.Combine(Carpeta(), "CertificadoEmpresa.xml");
            service.GenerarCertificadoEmpresaXml(new List<CertificadoEmpresaDto> { datos }, fichero);

            XElement cuenta = XDocument.Load(fichero).Root.Element("Cuenta_cotizacion");
            XElement datosTrabajador = cuenta.Element("Datos_Trabajador");
            Assert.Equal("23456789D", datosTrabajador.Element("DNI_NIE").Value);
            Assert.Equal("Celia", datosTrabajador.Element("Nombre").Value);
            Assert.Equal("20260901", datosTrabajador.Element("FechaAltaEmpresa").Value);
            Assert.Equal("01", datosTrabajador.Element("GrupoCotizacion").Value);
            List<XElement> cotizaciones = datosTrabajador.Elements("Cotizacion").ToList();
            Assert.Equal(new[] { "11", "10", "09" }, cotizaciones.Select(c => c.Element("Mes").Value));
            // Each month's unemployment base is the payslip's BCP, in cents, to 9 digits.
            Assert.Equal(nominas.OrderByDescending(n => n.FechaInicio).Select(n => ((long)(n.Tramos.Sum(x => x.BCP.GetValueOrDefault()) * 100)).ToString().PadLeft(9, '0')),
                cotizaciones.Select(c => c.Element("BaseCotizacionDesempleo").Value));
            Assert.All(cotizaciones, c => Assert.Equal("030", c.Element("NumDiasCotizados").Value));

            // The agency's reply: its general errors listed per contribution account.
            string respuesta = Path.Combine(Path.GetDirectoryName(fichero), "Respuesta.xml");
            File.WriteAllText(respuesta, "<Respuesta_Certificado_empresa><Cuenta_cotizacion><Errores_General><Error>ErrorCCC</Error></Errores_General>"
                + "<Num_Trabajadores_Total>1</Num_Trabajadores_Total><Num_Trabajadores_Procesados>0</Num_Trabajadores_Procesados></Cuenta_cotizacion></Respuesta_Certificado_empresa>");
            var leida = service.LeerRespuestaCertificadoEmpresaXml(respuesta);
            Assert.Equal(1, leida.Cuenta_cotizacion.Single().Num_Trabajadores_Total);
            Assert.Equal(new[] { "ErrorCCC" }, service.ProcesarRespuestaCertificadoEmpresaXml(leida.Cuenta_cotizacion.Single()));
            // A reply file that is not there (a mistyped name) is reported, not read.
            Assert.Throws<FileNotFoundException>(() => service.LeerRespuestaCertificadoEmpresaXml(Path.Combine(Path.GetDirectoryName(fichero), "NoEsta.xml")));
        }

        [Fact]
        public void TheMassCompanyCertificateHoldsBothMonthsOfAWorkerPaidInMayAndJune()
        {
            // Greta, hired on 1 May at 1,800.00 a month, paid in May and June, leaves on 30 June.
            TrabajadorDto greta = WorkerPayrollTests.TrabajadorDelCentroDeEjemplo("Greta", "46464646W", new DateTime(2026, 5, 1), 1800m);
            var junio = new DateTime(2026, 6, 1);
            WorkerPayrollTests.Calcular(greta.Id, junio.AddMonths(-1));
            WorkerPayrollTests.Calcular(greta.Id, junio);
            ContainerBootstrapper.Resolve<ITrabajadorService>().ModificarBaja(greta.Id, new DateTime(2026, 6, 30), new DatosBajaDto { Causa = "Fin de contrato" });

            // As CertificadoEmpresaMasivoViewModel.ExportData: June's workers of the ticked centres, Greta ticked, her SAE certificate
            // of the month and the XML. 180 days back from 30 June reach 1 January: both payslips, 30 days each.
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            var service = ContainerBootstrapper.Resolve<ICertificadoEmpresaService>();
            var t = listado.GetTrabajadores(listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList(), junio, false).Single(x => x.Id == greta.Id);
            const TipoModeloCertificadoEmpresaEnum tipo = TipoModeloCertificadoEmpresaEnum.SAE;
            CertificadoEmpresaDto datos = service.GetDatosCertificadoEmpresa(t.IdEmpresa, t.IdCentro, t.Id, t.IdFichaReferida,
                new CertificadoEmpresaDto { CalculoBases = TipoCalculoBasesCertificadoEmpresaEnum.CalculoAutomatico, PeridoViewModel = junio }.WithDiasCertificado(tipo), false, tipo);
            string fichero = Path.Combine(Carpeta(), "CertificadoEmpresa.xml");
            service.GenerarCertificadoEmpresaXml(new List<CertificadoEmpresaDto> { datos }, fichero);

            List<XElement> cotizaciones = XDocument.Load(fichero).Root.Element("Cuenta_cotizacion").Element("Datos_Trabajador").Elements("Cotizacion").ToList();
            Assert.Equal(new[] { "06 030 000180000", "05 030 000180000" },
                cotizaciones.Select(c => c.Element("Mes").Value + " " + c.Element("NumDiasCotizados").Value + " " + c.Element("BaseCotizacionDesempleo").Value));
        }

        [Fact]
        public void TheEreCertificateOfAWorkerWithNoSuspensionDateSendsHerEreNumberWithoutAYear()
        {
            // Olga, hired on 1 September, has an ERE variation in October, suspended (100 %) on 5 October, with
            // the ERE's number, 42, and no start date yet.
            TrabajadorDto olga = WorkerPayrollTests.TrabajadorDelCentroDeEjemplo("Olga", "73737373V", new DateTime(2026, 9, 1), 1800m);
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Trabajador entidad = repositoryFactory.GetById<Trabajador>(olga.Id);
            VariacionDiaYHora ere = TrabajadorFactory.CreateVariacionDiaYHora(2026, 10, "ERE", 1, 0, string.Empty, TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo);
            ere.AnyadirDiaDeVariacion(new DateTime(2026, 10, 5), 100, string.Empty);
            ere.NumeroERE = "42";
            entidad.UltimaFicha().AddVariacion(ere);
            repositoryFactory.SaveOrUpdate(entidad);

            // As CertificadoEmpresaMasivoViewModel: October's row of the worker, her ERE certificate, the XML.
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            var service = ContainerBootstrapper.Resolve<ICertificadoEmpresaService>();
            var octubre = new DateTime(2026, 10, 1);
            var t = listado.GetTrabajadores(listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList(), octubre, false).Single(x => x.Id == olga.Id);
            const TipoModeloCertificadoEmpresaEnum tipo = TipoModeloCertificadoEmpresaEnum.ModeloinormalERE;
            CertificadoEmpresaDto datos = service.GetDatosCertificadoEmpresa(t.IdEmpresa, t.IdCentro, t.Id, t.IdFichaReferida,
                new CertificadoEmpresaDto { CalculoBases = TipoCalculoBasesCertificadoEmpresaEnum.CalculoAutomatico, PeridoViewModel = octubre }.WithDiasCertificado(tipo), false, tipo);
            Assert.Equal("42", datos.Trabajador.NumeroERE);
            Assert.Null(datos.Trabajador.FechaSuspension);
            string fichero = Path.Combine(Carpeta(), "CertificadoEmpresa.xml");
            service.GenerarCertificadoEmpresaXml(new List<CertificadoEmpresaDto> { datos }, fichero);

            // The number padded to five digits; with no suspension date no year follows it.
            Assert.Equal("00042", XDocument.Load(fichero).Root.Element("Cuenta_cotizacion").Element("Datos_Trabajador").Element("ERE").Value);
        }

        [Fact]
        public void TheCertificateOfABackPayRecordCarriesItsBackPayPeriod()
        {
            // Irene, hired on 1 September, leaves on 20 October; her record holds back pay from 1 to 20 October.
            TrabajadorDto irene = WorkerPayrollTests.TrabajadorDelCentroDeEjemplo("Irene", "74747474G", new DateTime(2026, 9, 1), 1800m);
            ContainerBootstrapper.Resolve<ITrabajadorService>().ModificarBaja(irene.Id, new DateTime(2026, 10, 20), new DatosBajaDto { Causa = "Despido" });
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Trabajador entidad = repositoryFactory.GetById<Trabajador>(irene.Id);
            entidad.UltimaFicha().AddVariacion(TrabajadorFactory.CreateVariacionSalariosTramitacion(2026, 10, "Salarios de tramitación",
                new DateTime(2026, 10, 1), new DateTime(2026, 10, 20), new DateTime(2026, 10, 20)));
            repositoryFactory.SaveOrUpdate(entidad);

            // As CertificadoEmpresaMasivoViewModel: October's row of the worker and her SAE certificate.
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            var service = ContainerBootstrapper.Resolve<ICertificadoEmpresaService>();
            var octubre = new DateTime(2026, 10, 1);
            var t = listado.GetTrabajadores(listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList(), octubre, false).Single(x => x.Id == irene.Id);
            const TipoModeloCertificadoEmpresaEnum tipo = TipoModeloCertificadoEmpresaEnum.SAE;
            CertificadoEmpresaDto datos = service.GetDatosCertificadoEmpresa(t.IdEmpresa, t.IdCentro, t.Id, t.IdFichaReferida,
                new CertificadoEmpresaDto { CalculoBases = TipoCalculoBasesCertificadoEmpresaEnum.CalculoAutomatico, PeridoViewModel = octubre }.WithDiasCertificado(tipo), false, tipo);

            // The leaving day, 20 October, falls in the back pay: its dates and its 19 days are certified.
            Assert.Equal(new DateTime(2026, 10, 20), datos.Fecha);
            Assert.Equal(new DateTime?[] { new DateTime(2026, 10, 1), new DateTime(2026, 10, 20) }, new[] { datos.Trabajador.SalarioTramitacionFechaDesde, datos.Trabajador.SalarioTramitacionFechaHasta });
            Assert.Equal(19, datos.Trabajador.SalarioTramitacionDias);
        }

        [Fact]
        public void TheTAFormsScreenFillsOneTA2SPdfPerTickedWorkerWithHerLeave()
        {
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("TA1", "B76543214");
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Teresa", "Alba", "34567890V", new DateTime(2026, 3, 2));
            var trabajadores = ContainerBootstrapper.Resolve<ITrabajadorService>();
            TipoCausaBajaCendarDto causa = trabajadores.GetTipoCausaBajaCendar().Single(c => c.Value == TipoCausaBajaCendarEnum.BajaVoluntariaDimision);
            trabajadores.ModificarBaja(trabajador.Id, new DateTime(2026, 3, 31), new DatosBajaDto { Causa = "Dimisión", CodigoCENDAR = causa });

            // As ModelosTAViewModel: the company's centres ticked, the month's workers listed, the
            // ticked one's TA.2/S written beside the reports folder's path.
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            EmpresaLaboralListadoDto empresaListado = listados.GetEmpresasCentros().Single(e => e.Id == trabajador.Empresa.Id);
            var marzo = new DateTime(2026, 3, 1);
            TrabajadorListadoDto listado = Assert.Single(listados.GetTrabajadores(empresaListado.Centros.ToList(), marzo, false));
            var service = ContainerBootstrapper.Resolve<IModelosTAService>();
            string carpeta = Carpeta();
            string fichero = Assert.Single(service.GenerarTA2S(Path.Combine(carpeta, "TA_2S.pdf"), new List<TrabajadorListadoDto> { listado },
                new List<EmpresaLaboralListadoDto> { empresaListado }, marzo));

            Assert.Equal(carpeta, Path.GetDirectoryName(fichero));
            var reader = new PdfReader(fichero);
            try
            {
                AcroFields campos = reader.AcroFields;
                Assert.Equal("34567890V", campos.GetField("NumDoc"));
                Assert.Equal("Teresa", campos.GetField("Nombre"));
                Assert.Equal("Alba", campos.GetField("Apellido1"));
                // A leave date: the form says "Baja", the end of the activity, with the leave's cause.
                Assert.Equal("Baja", campos.GetField("Accion"));
                Assert.Equal("Fin", campos.GetField("Inactividad"));
                Assert.Equal(new[] { "2", "3", "2026" }, new[] { campos.GetField("DIni"), campos.GetField("MIni"), campos.GetField("AIni") });
                Assert.Equal("Talleres TA1", campos.GetField("RazonSocial"));
            }
            finally
            {
                reader.Close();
            }
            // No worker ticked: no form is written.
            Assert.Empty(service.GenerarTA2S(Path.Combine(carpeta, "TA_2S.pdf"), new List<TrabajadorListadoDto>(), new List<EmpresaLaboralListadoDto> { empresaListado }, marzo));
            Assert.Single(Directory.GetFiles(carpeta));
        }

        [Fact]
        public void TheStateFLCScreenListsACompanyBySecondCentresPaymentMethod()
        {
            StartFixture.SignIn();
            // The main centre pays no FLC; centre 2, added on the centres list, pays it every six months.
            var empresas = ContainerBootstrapper.Resolve<IEmpresaLaboralService>();
            EmpresaLaboralDto empresa = CompanyScreen.Create("FL3", "CONSTRUCCIONES FL3", "B11111127", service: empresas);
            EmpresaLaboralDto dto = empresas.GetById(empresa.Id);
            dto.SelectedCentro = empresas.NewCentro(dto);
            dto.SelectedCentro.Codigo = "2";
            dto.SelectedCentro.Nombre = "CENTRO 2";
            dto.SelectedCentro.ConfiguracionSeguridadSocial.CuentasCotizacion.Add(new CuentaCotizacionDto { Codigo = "280011223341" });
            dto.SelectedCentro.FLCPagoSemestral = true;
            empresas.SaveOrUpdate(dto);

            // As ModeloFLCEstatalViewModel with each payment method chosen: listed as paying every
            // six months, not as paying monthly.
            var service = ContainerBootstrapper.Resolve<IFLCService>();
            Assert.Contains(service.GetEmpresas(FormaPagoFLCEnum.PagoFLCSemestral), e => e.IdEmpresaOriginal == empresa.Empresa.Id);
            Assert.DoesNotContain(service.GetEmpresas(FormaPagoFLCEnum.PagoFLCMensual), e => e.IdEmpresaOriginal == empresa.Empresa.Id);
        }

        [Fact]
        public void TheStateFLCScreenListsThePayingCompanyAndSavesASettlementMadeByHandWithItsQuota()
        {
            StartFixture.SignIn();
            EmpresaLaboralDto empresa = CompanyScreen.Create("FL1", "CONSTRUCCIONES FL1", "B11111119");
            using (var context = new RalrolioUnitOfWork())
            {
                context.Set<EmpresaLaboral>().Single(e => e.Id == empresa.Id).MainCentro.FLCPagoMensual = true;
                context.SaveChanges();
            }

            // As ModeloFLCEstatalViewModel: the companies paying monthly listed, the new one chosen,
            // its settlements of 2026 listed (none), the period's settlements worked out (none: no
            // payslip in it), a settlement made by hand on its account and saved.
            var service = ContainerBootstrapper.Resolve<IFLCService>();
            EmpresaLaboralListadoDto listada = Assert.Single(service.GetEmpresas(FormaPagoFLCEnum.PagoFLCMensual), e => e.IdEmpresaOriginal == empresa.Empresa.Id);
            Assert.DoesNotContain(service.GetEmpresas(FormaPagoFLCEnum.PagoFLCSemestral), e => e.IdEmpresaOriginal == empresa.Empresa.Id);
            Assert.Empty(service.GetFLCCreadosOfEmpresa(listada.IdEmpresaOriginal, 2026));
            // A month without payslips gives no settlement and saves none.
            Assert.Empty(service.CreateFLC(listada, new DateTime(2026, 5, 1), new DateTime(2026, 5, 31), 0m, true, false, false, false));

            InfoCCCDeCentrosDto ccc = Assert.Single(service.GetAllCCC(listada.IdEmpresaOriginal));
            FLCCreadoDto flc = service.CreateFLC(listada.IdEmpresaOriginal);
            Assert.Equal(ccc.CCC, flc.CCC);
            flc.PeriodoLiquidacionDesde = new DateTime(2026, 5, 1);
            flc.PeriodoLiquidacionHasta = new DateTime(2026, 5, 31);
            flc.NumeroTrabajadores = 2;
            flc.BaseATyEP = 3900m;
            flc.TipoATyEP = 0.35m;
            flc.TipoFueraDePlazo = 10m;
            flc.CalculaCuotas();
            service.SaveFLCCreado(flc);

            FLCCreadoDto guardado = Assert.Single(service.GetFLCCreadosOfEmpresa(listada.IdEmpresaOriginal, 2026));
            // 3,900.00 x 0.35% = 13.65; 10% late on it = 1.365, in cents 1.37; 15.02 to pay.
            Assert.Equal(new[] { 13.65m, 1.37m, 15.02m }, new[] { guardado.Cuota, guardado.RecargoDeMora.Value, guardado.ImporteAIngresar });
            Assert.Equal(ccc.CCC, guardado.CCC);
            Assert.Equal("B11111119", guardado.EmpresaNif);
            Assert.Equal(new DateTime(2026, 5, 31, 23, 59, 59), guardado.PeriodoLiquidacionHasta);
        }

        [Fact]
        public void TheStateFLCScreenWorksOutTheMonthsSettlementFromThePayslipsAtTheConstructionAgreementsRate()
        {
            AutorizadoSistemaRedDto autorizado;
            TrabajadorDto trabajador = SiltraScreensTests.TrabajadorDeEmpresaNueva("FL2", "B86420975", "281234567840", 3900m, out autorizado);
            using (var context = new RalrolioUnitOfWork())
            {
                context.Set<EmpresaLaboral>().Single(e => e.Empresa.Id == trabajador.Empresa.Empresa.Id).MainCentro.FLCPagoMensual = true;
                context.SaveChanges();
            }
            var mayo = new DateTime(2026, 5, 1);
            WorkerPayrollTests.Calcular(trabajador.Id, mayo);

            // As ModeloFLCEstatalViewModel's ClickCrearFLC: the month's settlement of the ticked company from its payslips,
            // 10% late, at the FLC rate of the 2026 general-regime row.
            var service = ContainerBootstrapper.Resolve<IFLCService>();
            EmpresaLaboralListadoDto listada = Assert.Single(service.GetEmpresas(FormaPagoFLCEnum.PagoFLCMensual), e => e.IdEmpresaOriginal == trabajador.Empresa.Empresa.Id);
            FLCCreadoDto flc = Assert.Single(service.CreateFLC(listada, mayo, new DateTime(2026, 5, 31), 10m, true, false, false, false));

            Assert.Equal(1, flc.NumeroTrabajadores);
            Assert.Equal(0.35m, flc.TipoATyEP);
            // 3,900.00 x 0.35% = 13.65; 10% late on it = 1.365, in cents 1.37; 15.02 to pay.
            Assert.Equal(new[] { 3900m, 13.65m, 1.37m, 15.02m }, new[] { flc.BaseATyEP, flc.Cuota, flc.RecargoDeMora.Value, flc.ImporteAIngresar });
            Assert.Equal(new[] { 13.65m, 1.37m, 15.02m }, service.GetFLCCreadosOfEmpresa(listada.IdEmpresaOriginal, 2026).Select(f => new[] { f.Cuota, f.RecargoDeMora.Value, f.ImporteAIngresar }).Single());
        }

        [Fact]
        public void TheActivityPeriodsScreenWritesOneCommunicationPerAccountForTheTickedSeasonalWorker()
        {
            StartFixture.SignIn();
            EmpresaSelectableDto empresa = StartFixture.ChooseCompany(ContainerBootstrapper.Resolve<IEmpresaService>().GetAllEmpresas().OrderBy(e => e.Id).First().Id);
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Paula", "Campos", "45678901G", new DateTime(2026, 4, 1), 300);

            // As PeriodosaActividadXMLViewModel: the company, April and the activity chosen, the
            // seasonal workers listed, the new one ticked, its communication written.
            var abril = new DateTime(2026, 4, 1);
            TrabajadorListadoCalendarioDto listado = Assert.Single(ContainerBootstrapper.Resolve<ITrabajadorService>()
                .GetTrabajadoresByEmpresaPeriodosActividadERE(empresa.Id, abril, TipoActividadEnum.FrutasHortalizasAVinagres, "12/2026"), t => t.Id == trabajador.Id);
            var service = ContainerBootstrapper.Resolve<ICertificadoEmpresaService>();
            var lineas = service.GenerarPeriodosActividadFijosDiscontinuos_ERE(Carpeta(), new EmpresaListDto { Id = empresa.Id }, new List<TrabajadorListadoCalendarioDto> { listado },
                abril, TipoActividadEnum.FrutasHortalizasAVinagres, "12/2026");

            var linea = Assert.Single(lineas);
            Assert.Equal(listado.CCC, linea.Columna02);
            // The service ends the folder with a Windows separator: here the file name holds it, so it is read as named.
            XElement comunicacion = XDocument.Parse(File.ReadAllText(linea.Columna03)).Root;
            // The ERE's number to 5 digits and its year: 00012 2026.
            Assert.Equal("000122026", comunicacion.Element("Datos_Empresa").Element("Numero_ERE").Value);
            XElement datosTrabajador = comunicacion.Element("Datos_Trabajador");
            Assert.Equal("45678901G", datosTrabajador.Element("NIF_NIE").Value);
            Assert.Equal("04", datosTrabajador.Element("Datos_Actividad").Element("Coeficiente_Actividad").Value);
            // Another activity lists no seasonal worker: nothing to tick, nothing written.
            Assert.Empty(ContainerBootstrapper.Resolve<ITrabajadorService>().GetTrabajadoresByEmpresaPeriodosActividadERE(empresa.Id, abril, TipoActividadEnum.FijosDiscontinuos, "12/2026"));
        }

        [Fact]
        public void TheSMACClaimScreenPrintsTheTickedWorkersClaimWithHerRecordAndCompany()
        {
            StartFixture.SignIn();
            EmpresaSelectableDto empresa = StartFixture.ChooseCompany(ContainerBootstrapper.Resolve<IEmpresaService>().GetAllEmpresas().OrderBy(e => e.Id).First().Id);
            TrabajadorDto trabajador = WorkerTests.CreateWorkerWithContract(empresa, "Sara", "Mena", "56789012B", new DateTime(2026, 6, 15));

            // As DemandaSMACViewModel: the company's centres ticked, June's workers listed, the new
            // one ticked, her claim read and printed.
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            var junio = new DateTime(2026, 6, 1);
            TrabajadorListadoDto listado = Assert.Single(listados.GetTrabajadores(listados.GetEmpresasCentros().Single(e => e.IdEmpresaOriginal == empresa.Id).Centros.ToList(), junio, false),
                t => t.Id == trabajador.Id);
            DemandaSMACDto demanda = listados.GetDemandaSMAC(listado.Id, listado.IdFichaReferida);
            Assert.Equal("Sara Mena ", demanda.NombreCompletoTrabajador);
            Assert.Equal("56789012B", demanda.NifTrabajador);
            Assert.Equal("15/06/2026", demanda.FechaAltaTrabajador);
            Assert.Equal(empresa.NifCif, demanda.CifEmpresa);
            ReportBase informe = PayrollListingsTests.Imprimir("DemandaSMACReport", new List<DemandaSMACDto> { demanda });
            Assert.Equal(1, informe.Pages.Count);
            // A worker that is not there (deleted meanwhile) gives an empty claim, not an error.
            Assert.Null(listados.GetDemandaSMAC(-1, -1).NifTrabajador);
        }

        /// <summary>
        /// A certificate of the agrarian scheme made by hand: a worker contributing by days with
        /// the given number of monthly lines (newest May 2026, 100.00 unemployment base each).
        /// </summary>
        private static CertificadoEmpresaDto CertificadoAgrario(int lineas)
        {
            var trabajador = new TrabajadorCertificadoEmpresaDto { NIF = "34567890V", Nombre = "Rosa", Apellido1 = "Campo", GrupoCotizacion = 10, TipoCotizacionTrabajador = TipoCotizacionTrabajadorEnum.PorDias,
                LineasBaseCotizacion = new ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto>(Enumerable.Range(0, lineas).Select(i =>
                    new LineaBaseCotizacionCertificadoEmpresaDto { PeriodoBaseCotizacion = new DateTime(2026, 5, 1).AddMonths(-i), Dias = 30, BaseDesempleo = 100m })) };
            return new CertificadoEmpresaDto { Fecha = new DateTime(2026, 6, 1), Trabajador = trabajador, Representante = new RepresentanteCertificadoEmpresaDto { NifCif = "12345678Z", Nombre = "Ana", Apellido1 = "Ruiz" },
                Empresa = new EmpresaCertificadoEmpresaDto { Id = 1, NifCif = "B12345678", CCC = "28123456789", Regimen = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Regimen>().First(r => r.CodigoSeguridadSocial == "0163") } };
        }

        [Fact]
        public void TheCompanyCertificateOfAnAgrarianWorkerSendsTheUnemploymentBaseOfHerHolidays()
        {
            StartFixture.SignIn();
            // 5 days of paid holidays: common-contingencies base 300.00, unemployment (BCP) base 320.00.
            CertificadoEmpresaDto datos = CertificadoAgrario(1);
            datos.Trabajador.VacacionesDias = 5;
            datos.Trabajador.VacacionesBCC = 300m;
            datos.Trabajador.VacacionesBCP = 320m;
            string fichero = Path.Combine(Carpeta(), "CertificadoEmpresa.xml");
            ContainerBootstrapper.Resolve<ICertificadoEmpresaService>().GenerarCertificadoEmpresaXml(new List<CertificadoEmpresaDto> { datos }, fichero);

            // The holidays' unemployment base is the BCP in cents to 9 digits, 000032000 (not the BCC's 000030000).
            XElement vacaciones = XDocument.Load(fichero).Root.Element("Cuenta_cotizacion").Element("Datos_Trabajador").Element("Datos_VacacionesCotizadas_REA");
            Assert.Equal("000032000", vacaciones.Element("BaseCotizacionDesempleo").Value);
        }

        [Fact]
        public void TheAgrarianUnemploymentCertificateOfSixteenMonthsIsTwoCopiesOfEight()
        {
            StartFixture.SignIn();
            string fichero = Path.Combine(Carpeta(), "CE_SEA.pdf");
            new CertificadoEmpresaHelper(ContainerBootstrapper.Resolve<ICertificadoEmpresaService>(), ContainerBootstrapper.Resolve<ITrabajadorService>())
                .GenerarSolicitudPrestacionDesempleoRegulacionEmpleo(CertificadoAgrario(16), fichero, 2026);

            // 16 lines: two copies of 8 (their first pages) and the closing second page once, 3 pages.
            var pdf = new PdfReader(fichero);
            Assert.Equal(3, pdf.NumberOfPages);
            pdf.Close();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheEarlyRetirementCertificatePrintsTheNewestContributionMonths(bool comoLaPantalla)
        {
            StartFixture.SignIn();
            // Two monthly lines, May and April 2026, 30 days and 1,500.00 each.
            CertificadoEmpresaDto datos = CertificadoAgrario(2);
            foreach (var linea in datos.Trabajador.LineasBaseCotizacion) linea.BCC = 1500m;
            datos.Empresa.Provincia = "Madrid";
            string fichero = Path.Combine(Carpeta(), "CE_Jubilacion_Anticipada.pdf");
            var service = ContainerBootstrapper.Resolve<ICertificadoEmpresaService>();
            if (comoLaPantalla)
                new CertificadoEmpresaHelper(service, ContainerBootstrapper.Resolve<ITrabajadorService>()).GenerarJubilacionAnticipada(datos, fichero);
            else
                service.GenerarJubilacionAnticipada(datos, fichero);

            // May in the first row, April in the second, each with its days and base; the rows left over stay blank.
            var pdf = new PdfReader(fichero);
            Assert.Equal(new[] { "2026", "5", "30", "1500", "2026", "4", "30", "1500", "" },
                new[] { "3. Año", "3. Mes", "3. Día_cot", "3. Bas_cot", "3.1 Año", "3.1 Mes", "3.1 Día_cot", "3.1 Bas_cot", "3.2 Mes" }.Select(c => pdf.AcroFields.GetField(c)));
            pdf.Close();
        }

        [Fact]
        public void TheUnemploymentCertificateUpTo2018PrintsTheHolidaysBelowTheEighthMonth()
        {
            StartFixture.SignIn();
            // A general-regime worker with eight monthly lines of 30 days and 5 days of holidays.
            CertificadoEmpresaDto datos = CertificadoAgrario(8);
            datos.Empresa.Regimen = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Regimen>().First(r => r.CodigoSeguridadSocial == "0111");
            datos.Trabajador.VacacionesDias = 5;
            string fichero = ContainerBootstrapper.Resolve<ICertificadoEmpresaService>()
                .GenerarSolicitudPrestacionDesempleoRegulacionEmpleo(datos, Path.Combine(Carpeta(), "CE_Desempleo.pdf"), 2018);

            // The 2018 form has eight month rows: the eighth keeps its 30 days, the holidays' 5 go in the row
            // below, and the total, 8 x 30 + 5 = 245, is the sum of the printed rows.
            var pdf = new PdfReader(fichero);
            Assert.Equal(new[] { "30", "5", "245" }, new[] { "77-ce", "78-ce", "Texto35-ce" }.Select(c => pdf.AcroFields.GetField(c)));
            pdf.Close();
        }

        [Fact]
        public void TheUnemploymentCertificateOfACompanyWithNoRegimeIsMadeOnTheGeneralForm()
        {
            StartFixture.SignIn();
            // Eight monthly lines of 30 days, the company's centre with no regime set.
            CertificadoEmpresaDto datos = CertificadoAgrario(8);
            datos.Empresa.Regimen = null;
            var service = ContainerBootstrapper.Resolve<ICertificadoEmpresaService>();
            string carpeta = Carpeta();
            string deLaPantalla = new CertificadoEmpresaHelper(service, ContainerBootstrapper.Resolve<ITrabajadorService>())
                .GenerarSolicitudPrestacionDesempleoRegulacionEmpleo(datos, Path.Combine(carpeta, "CE_Desempleo.pdf"), 2026);
            string delServicio = service.GenerarSolicitudPrestacionDesempleoRegulacionEmpleo(datos, Path.Combine(carpeta, "CE_Desempleo_Servicio.pdf"), 2018);

            // The service's is the general form, the regime left blank and the 8 x 30 = 240 days totalled.
            var pdf = new PdfReader(delServicio);
            Assert.Equal(new[] { "", "240" }, new[] { "Texto4-ce", "Texto35-ce" }.Select(c => pdf.AcroFields.GetField(c)));
            pdf.Close();
            // The screen's is written too: the filled page and the form's closing page.
            pdf = new PdfReader(deLaPantalla);
            Assert.Equal(2, pdf.NumberOfPages);
            pdf.Close();
        }

        [Theory]
        [InlineData(TipoCotizacionTrabajadorEnum.CotizacionMensual, "Cotización mensual", "NO")]
        [InlineData(TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales, "NO", "Cotización por jornadas reales")]
        public void TheHouseholdSickLeaveCertificateTicksTheBoxOfTheWorkersContributionType(TipoCotizacionTrabajadorEnum cotizacion, string mensual, string jornadasReales)
        {
            StartFixture.SignIn();
            CertificadoEmpresaDto datos = CertificadoAgrario(1);
            datos.Empresa.Regimen = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Regimen>().First(r => r.CodigoSeguridadSocial == "0138");
            datos.Trabajador.TipoCotizacionTrabajador = cotizacion;
            string fichero = ContainerBootstrapper.Resolve<ICertificadoEmpresaService>()
                .GenerarSolicitudPrestacionIncapacidadTemporal(datos, Path.Combine(Carpeta(), "CE_Incapacidad_Temporal_SEA.pdf"));

            var pdf = new PdfReader(fichero);
            Assert.Equal(new[] { mensual, jornadasReales }, new[] { "CotM", "CotJR" }.Select(c => pdf.AcroFields.GetField(c)));
            pdf.Close();
        }
    }
}
