using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Factories.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Xunit;

namespace Ralrolio.Tests
{
    [Collection("Start")]
    public class RemittanceTests
    {
        private static readonly DateTime Diciembre = new DateTime(2026, 12, 1);

        [Fact]
        public void AMonthsRemittanceIsSavedAndItsSepaFilePaysEachWorkerTheNetOfThePayslip()
        {
            Nomina nomina = CalcularDiciembreDeSelina();
            string cuentaEmpresa = DarCuentaDePagoDeNominas(nomina.Trabajador.Empresa);
            var listadoService = ContainerBootstrapper.Resolve<IListadoService>();
            var remesaService = ContainerBootstrapper.Resolve<IRemesaService>();

            // GeneracionRemesasMasivasViewModel: the companies with a payroll account, the workers with payslips
            // of the month paid by transfer, each given its centre's account; Save keeps one remittance an account.
            IList<EmpresaLaboralListadoDto> empresas = listadoService.GetEmpresasCentros(TipoCuentaBanco.PagoNominas)
                .Where(e => e.Id == nomina.Trabajador.Empresa.Id).ToList();
            IList<TrabajadorListadoDto> trabajadores = remesaService.GetTrabajadoresConNominasSEPA(empresas.SelectMany(e => e.Centros).ToList(), Diciembre,
                true, false, false, false, false, false, false, false, false, false, MetodoPagoEnum.TRF);
            List<TrabajadorListadoDto> pagos = remesaService.RefundirTransferenciasByIBAN(
                remesaService.GetTrabajadoresByCuentaEmpresa(empresas, trabajadores.Where(t => t.IsSelectable).ToList(), null, null, false, true), true);
            TrabajadorListadoDto selina = Assert.Single(pagos, t => t.Id == nomina.Trabajador.Id);
            Assert.Equal(nomina.LiquidoPercibir, selina.Importe);
            int remesaId = remesaService.SaveRemesa(new DateTime(2026, 12, 30), Diciembre, "PAGO DE NOMINA DE DICIEMBRE", pagos, selina.CuentaPagoRemesaDto,
                true, false, false, false, false, false, false, false, true, false, MetodoPagoEnum.TRF);

            // ListRemesaViewModel lists it; ListadoRemesasViewModel.ExportXML writes the SEPA file of the selected remittance.
            Assert.Contains(remesaService.GetRemesasFiltradasPorUsuario(), r => r.Id == remesaId);
            RemesaDto remesa = Assert.Single(remesaService.GetRemesas(Diciembre), r => r.Id == remesaId);
            remesa.IsSelected = true;
            KeyValuePair<DateTime, List<TrabajadorListadoDto>> porFecha = Assert.Single(remesaService.GetRemesas(new List<RemesaDto> { remesa }, null, null, true));
            var porCuenta = Assert.Single(porFecha.Value.Where(x => x.CuentaPagoRemesaDto != null).GroupBy(x => x.CuentaPagoRemesaDto, new CuentaBancoDtoComparer()));
            List<TrabajadorListadoDto> transferencias = porCuenta.ToList();
            string xml = remesaService.GetXMLTransferenciasNorma34SEPA(porFecha.Key, transferencias, porCuenta.Key, transferencias[0].MetodoPago, transferencias[0].ConceptoRemesa);

            XNamespace pain = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03";
            XElement pago = XDocument.Parse(xml).Root.Element(pain + "CstmrCdtTrfInitn").Element(pain + "PmtInf");
            Assert.Equal("TRF", (string)pago.Element(pain + "PmtMtd"));
            Assert.Equal("2026-12-30", (string)pago.Element(pain + "ReqdExctnDt"));
            Assert.Equal(nomina.EmpresaLaboral.Empresa.Nombre, (string)pago.Element(pain + "Dbtr").Element(pain + "Nm"));
            Assert.Equal(cuentaEmpresa, (string)pago.Element(pain + "DbtrAcct").Element(pain + "Id").Element(pain + "IBAN"));
            Assert.Equal("CAIXESBBXXX", (string)pago.Element(pain + "DbtrAgt").Element(pain + "FinInstnId").Element(pain + "BIC"));
            Assert.Equal(pagos.Count(t => t.Importe > 0), pago.Elements(pain + "CdtTrfTxInf").Count());
            XElement transferencia = Assert.Single(pago.Elements(pain + "CdtTrfTxInf"),
                t => (string)t.Element(pain + "Cdtr").Element(pain + "Id").Element(pain + "PrvtId").Element(pain + "Othr").Element(pain + "Id") == nomina.Trabajador.NifCif);
            Assert.Equal(nomina.LiquidoPercibir.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), (string)transferencia.Element(pain + "Amt").Element(pain + "InstdAmt"));
            Assert.Equal(nomina.Ficha.DatosParametros.FormasPago.DatosCCCPago.Single().CodigoIban, (string)transferencia.Element(pain + "CdtrAcct").Element(pain + "Id").Element(pain + "IBAN"));
            Assert.Equal(nomina.Ficha.DatosParametros.FormasPago.DatosCCCPago.Single().CodigoSwift, (string)transferencia.Element(pain + "CdtrAgt").Element(pain + "FinInstnId").Element(pain + "BIC"));
        }

        [Fact]
        public void ThePaymentForecastListsTheNetPayAndContributionsOfTheYearsPayslips()
        {
            Nomina nomina = CalcularDiciembreDeSelina();
            var listadoService = ContainerBootstrapper.Resolve<IListadoService>();

            // ListadoPrevisionPagosViewModel: the workers of the month in the ticked centres, the payslips' forecast.
            var centros = listadoService.GetEmpresasCentros().Where(e => e.Id == nomina.Trabajador.Empresa.Id).SelectMany(e => e.Centros).ToList();
            IList<TrabajadorListadoDto> trabajadores = listadoService.GetTrabajadores(centros, Diciembre, new DateTime(2026, 12, 31));
            ListadoPrevisionPagosDto empresa = Assert.Single(listadoService.GeListadoPrevisionPagos(trabajadores, Diciembre, TipoImportePagasEnum.TipoImportePagasEnum_Nominas));

            List<Nomina> delAnyo = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Nomina>()
                .Where(n => n.Trabajador.Id == nomina.Trabajador.Id && n.FechaInicio.Year == 2026).ToList();
            TrabajadorPrevisionPagaExtraDto selina = Assert.Single(empresa.ListaTrabajadoresPagas, t => t.NIFTrabajador == nomina.Trabajador.NifCif);
            Assert.Equal("Nómina", selina.TipoPaga);
            Assert.Equal(delAnyo.Sum(n => n.LiquidoPercibir), selina.Importe);
            // The TC1 cost: the company's and the worker's contributions (the worker's at 4.70 + 1.55 + 0.10 + 0.15 % of the base at least).
            Assert.True(selina.CosteTC1 > Math.Round(nomina.BCC * 6.50m / 100, 2) * delAnyo.Count);
        }

        [Fact]
        public void ASettlementCalculatedWithTheMonthsPayslipIsListedForItsReceipt()
        {
            StartFixture.SignIn();
            StartFixture.ChooseCompany(ContainerBootstrapper.Resolve<IEmpresaService>().GetAllEmpresas().First().Id);
            Trabajador hans = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Trabajador>().First(t => t.Nombre == "Hans Christian");
            // The leave as the worker screen saves it, asking for the settlement; then the month calculated as the results screen does.
            ContainerBootstrapper.Resolve<ITrabajadorService>().ModificarBaja(hans.Id, new DateTime(2026, 12, 31),
                new DatosBajaDto { Causa = "Fin de contrato", CalcularFiniquitoDeFechaBaja = true, FormaCalculoIndemnizacion = FormasCalculoIndemnizacion.PorDiasTrabajados,
                    FechaCalculoParaIndemnizacion = FechasCalculoParaIndemnizacion.DesdeFechaAlta, SelDiasPorAnyo = DiasPorAnyo.FinContratoDuracionDeterminada });
            Nomina nomina = CalcularDiciembre(hans);
            Assert.True(nomina.HasReciboFiniquito);

            // ListadoReciboFiniquitoViewModel: the companies and workers with a settlement in the month, their receipts' data.
            var listadoService = ContainerBootstrapper.Resolve<IListadoService>();
            EmpresaLaboralListadoDto empresa = Assert.Single(listadoService.GetEmpresasCentrosConFiniquitos(Diciembre), e => e.Id == hans.Empresa.Id);
            TrabajadorListadoDto trabajador = Assert.Single(listadoService.GetTrabajadoresConFiniquito(empresa.Centros.ToList(), Diciembre));
            Assert.Equal(hans.Id, trabajador.Id);
            IList<NominaDto> recibos = listadoService.GetDatosReciboFiniquitos(new List<TrabajadorListadoDto> { trabajador }, Diciembre,
                TipoSecuencia2Enum.TipoSecuencia2Enum_Apellidos, TipoOrganizacionCopiasEnum.TipoOrganizacionCopiasEnum_CopiasIntercaladas, 2);
            Assert.Equal(new[] { nomina.Id, nomina.Id }, recibos.Select(r => r.Id));
            Assert.Equal(nomina.ReciboFiniquito.LiquidoPercibir, recibos[0].ReciboFiniquito.LiquidoPercibir);
        }

        [Fact]
        public void TheDebtsListingShowsALoanLessWhatTheMonthsPayslipDeducted()
        {
            StartFixture.SignIn();
            StartFixture.ChooseCompany(ContainerBootstrapper.Resolve<IEmpresaService>().GetAllEmpresas().First().Id);
            Trabajador iker = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Trabajador>().First(t => t.Nombre == "Iker");
            var trabajadorService = ContainerBootstrapper.Resolve<ITrabajadorService>();
            // A loan as the worker's debts screen saves it, on the agreement's loan concept (PrestamoViewModel offers 200-212, 289, 290).
            TrabajadorDeudasDto deudas = trabajadorService.GetDeudasTrabajador(iker.Id);
            deudas.Deudas.Add(new PrestamoDto
            {
                FechaInicio = Diciembre, Descripcion = "Préstamo", ImporteTotal = 300m, ImporteADeducir = 100m, DescontarNomina = true,
                Concepto = trabajadorService.GetConceptosSalarialesDeConvenio(new ConvenioEmpresaDto { Id = iker.UltimaFicha().DatosIdentificacion.ConvenioColectivo.Id }).Single(c => c.Codigo == 289)
            });
            trabajadorService.SaveDeudas(deudas);
            Nomina nomina = CalcularDiciembre(iker);
            Assert.Equal(100m, nomina.ConceptosSalariales.Where(c => c.Codigo == "289").Sum(c => c.Deduccion));

            // ListadoDeudasViewModel: the selected workers' loans of the month, with what is left to pay.
            var listadoService = ContainerBootstrapper.Resolve<IListadoService>();
            var centros = listadoService.GetEmpresasCentros().Where(e => e.Id == iker.Empresa.Id).SelectMany(e => e.Centros).ToList();
            TrabajadorListadoDto trabajador = listadoService.GetTrabajadores(centros, Diciembre).Single(t => t.Id == iker.Id);
            DeudaBaseDto prestamo = Assert.Single(listadoService.GetDeudas(new List<TrabajadorListadoDto> { trabajador }, TipoDesgloseDeudaEnum.Mes, Diciembre,
                TipoSecuencia1Enum.PorEmpresa, false, true, true, true, true));
            Assert.Equal(300m, prestamo.ImporteTotal);
            Assert.Equal(200m, prestamo.ImportePendiente);
        }

        [Fact]
        public void AWorkerWithTwoPayslipsInTheMonthRemittedWithRefundirTransferenciasIsPaidOnceTheSumFromTheCentresAccount()
        {
            // Two workers paid 100 % to one IBAN, as the worker screen's payment tab saves it: A on 2,400.00 a month with a
            // change of conditions from 21 April 2026, B on 2,000.00 with one record; April calculated as the results screen does.
            var abril = new DateTime(2026, 4, 1);
            int a = PorTransferencia("Abel", "86868686D", 2400m, "ES4421000418450200051111"), b = PorTransferencia("Bruna", "87878787L", 2000m, "ES2021000418450200052222");
            WorkerPayrollTests.CambioDeCondiciones(a, new DateTime(2026, 4, 20));
            PayrollCalendarAndSickLeaveTests.NominasDelMes(a, abril);
            PayrollCalendarAndSickLeaveTests.NominasDelMes(b, abril);
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            EmpresaLaboral empresa = repositoryFactory.GetById<Trabajador>(a).Empresa;
            string cuentaCentro = DarCuentaDePagoDeNominas(empresa);

            // GeneracionRemesasMasivasViewModel, "Refundir transferencias" ticked: April's workers each given the centre's
            // account (ObtenerTrabajadores), A's two rows and B's ticked; the file (CreateFile) and Save merge them by account.
            var remesaService = ContainerBootstrapper.Resolve<IRemesaService>();
            IList<EmpresaLaboralListadoDto> empresas = ContainerBootstrapper.Resolve<IListadoService>().GetEmpresasCentros(TipoCuentaBanco.PagoNominas).Where(e => e.Id == empresa.Id).ToList();
            List<TrabajadorListadoDto> filas = remesaService.GetTrabajadoresByCuentaEmpresa(empresas, remesaService.GetTrabajadoresConNominasSEPA(empresas.SelectMany(e => e.Centros).ToList(), abril,
                true, false, false, false, false, false, false, false, false, false, MetodoPagoEnum.TRF), null, null, false, true).Where(t => t.CuentaPagoRemesaDto != null && (t.Id == a || t.Id == b)).ToList();
            Func<List<TrabajadorListadoDto>> refundidas = () => remesaService.RefundirTransferenciasByIBAN(remesaService.GetTrabajadoresByCuentaEmpresa(empresas, filas, null, null, false, true), true);
            Func<decimal, string> importe = x => x.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            // A's record 1 (1-20 April): 20 / 30 x 2,400.00 = 1,600.00, less the worker's 6.50 % (4.70 + 1.55 + 0.10 + 0.15 MEI)
            // 104.00 and IRPF 18 % 288.00: 1,208.00; record 2 (21-30): 800.00 less 52.00 and 144.00: 604.00; one transfer of
            // 1,812.00. B: 2,000.00 less 130.00 and 360.00: 1,510.00. Both from the centre's account (A's had none).
            // The listing gives a worker's records in no set order, so the rows are read by worker and record.
            Assert.Equal(new[] { "1208.00", "604.00", "1510.00" }, filas.OrderBy(t => t.Id).ThenBy(t => t.IdFichaReferida).Select(t => importe(t.Importe)));
            Assert.Equal(new[] { $"ES4421000418450200051111 1812.00 {cuentaCentro}", $"ES2021000418450200052222 1510.00 {cuentaCentro}" },
                refundidas().OrderBy(t => t.Id).Select(t => t.IBAN + " " + importe(t.Importe) + " " + t.CuentaPagoRemesaDto?.IBAN));

            // CreateFile: one file an account, two transfers, 3,322.00 in all, from the centre's account.
            var fichero = Assert.Single(refundidas().GroupBy(x => x.CuentaPagoRemesaDto).ToDictionary(x => x.Key, x => x.ToList()));
            XNamespace pain = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03";
            XElement pago = XDocument.Parse(remesaService.GetXMLTransferenciasNorma34SEPA(new DateTime(2026, 4, 30), fichero.Value, fichero.Key, MetodoPagoEnum.TRF, "NOMINA ABRIL"))
                .Root.Element(pain + "CstmrCdtTrfInitn").Element(pain + "PmtInf");
            Assert.Equal(new[] { cuentaCentro, "3322.00" }, new[] { (string)pago.Element(pain + "DbtrAcct").Element(pain + "Id").Element(pain + "IBAN"), (string)pago.Element(pain + "CtrlSum") });
            Assert.Equal(new[] { "ES2021000418450200052222 1510.00", "ES4421000418450200051111 1812.00" }, pago.Elements(pain + "CdtTrfTxInf").Select(t =>
                (string)t.Element(pain + "CdtrAcct").Element(pain + "Id").Element(pain + "IBAN") + " " + (string)t.Element(pain + "Amt").Element(pain + "InstdAmt")).OrderBy(x => x));

            // Save: one remittance an account, holding A once and B.
            var porCuenta = Assert.Single(refundidas().Where(t => t.CuentaPagoRemesaDto != null).GroupBy(t => t.CuentaPagoRemesaDto, new CuentaBancoDtoComparer()));
            Remesa remesa = repositoryFactory.GetById<Remesa>(remesaService.SaveRemesa(new DateTime(2026, 4, 30), abril, "NOMINA ABRIL", porCuenta.ToList(), porCuenta.Key,
                true, false, false, false, false, false, false, false, true, false, MetodoPagoEnum.TRF));
            Assert.Equal(cuentaCentro, remesa.IBAN);
            Assert.Equal(new[] { a + " 1812.00", b + " 1510.00" }, remesa.Trabajadores.OrderBy(t => t.TrabajadorId).Select(t => t.TrabajadorId + " " + importe(t.Importe)));
        }

        [Fact]
        public void TwoRemittancesPaidOnTheSameDayKeepEachItsOwnMergeSetting()
        {
            // June 2026, paid by transfer from the centre's account on 30 June: Ciro on 2,400.00 with a change of conditions from
            // 21 June, remitted without "Refundir transferencias"; then Dalia on 2,000.00, remitted with it.
            var junio = new DateTime(2026, 6, 1);
            int ciro = PorTransferencia("Ciro", "84848484N", 2400m, "ES9321000418450200053333"), dalia = PorTransferencia("Dalia", "81818181M", 2000m, "ES6921000418450200054444");
            WorkerPayrollTests.CambioDeCondiciones(ciro, new DateTime(2026, 6, 20));
            PayrollCalendarAndSickLeaveTests.NominasDelMes(ciro, junio);
            PayrollCalendarAndSickLeaveTests.NominasDelMes(dalia, junio);
            EmpresaLaboral empresa = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetById<Trabajador>(ciro).Empresa;
            DarCuentaDePagoDeNominas(empresa);
            var remesaService = ContainerBootstrapper.Resolve<IRemesaService>();
            IList<EmpresaLaboralListadoDto> empresas = ContainerBootstrapper.Resolve<IListadoService>().GetEmpresasCentros(TipoCuentaBanco.PagoNominas).Where(e => e.Id == empresa.Id).ToList();
            IList<TrabajadorListadoDto> filas = remesaService.GetTrabajadoresConNominasSEPA(empresas.SelectMany(e => e.Centros).ToList(), junio,
                true, false, false, false, false, false, false, false, false, false, MetodoPagoEnum.TRF);
            Func<int, bool, int> guardar = (id, refundir) =>
            {
                List<TrabajadorListadoDto> pagos = remesaService.RefundirTransferenciasByIBAN(remesaService.GetTrabajadoresByCuentaEmpresa(empresas, filas.Where(t => t.Id == id).ToList(), null, null, false, refundir), refundir);
                return remesaService.SaveRemesa(new DateTime(2026, 6, 30), junio, "NOMINA JUNIO", pagos, pagos[0].CuentaPagoRemesaDto,
                    true, false, false, false, false, false, false, false, refundir, false, MetodoPagoEnum.TRF);
            };
            int sinRefundir = guardar(ciro, false), refundida = guardar(dalia, true);

            // Ciro's records: 1-20 June, 20 / 30 x 2,400.00 = 1,600.00 less the worker's 6.50 % 104.00 and IRPF 18 % 288.00: 1,208.00;
            // 21-30 June, 800.00 less 52.00 and 144.00: 604.00. His remittance keeps them as two transfers, whether the listing
            // takes the selected remittances (ListadoRemesasViewModel) or the period's by account, with Dalia's remittance after his.
            List<RemesaDto> remesas = remesaService.GetRemesas(junio).Where(r => r.Id == sinRefundir || r.Id == refundida).OrderBy(r => r.Id).ToList();
            Func<decimal, string> importe = x => x.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal(new[] { "1208.00", "604.00" }, remesaService.GetRemesas(remesas, null, null, false)[new DateTime(2026, 6, 30)]
                .Where(t => t.Id == ciro).OrderByDescending(t => t.Importe).Select(t => importe(t.Importe)));
            Assert.Equal(new[] { "1208.00", "604.00" }, remesaService.GetRemesas(junio, empresas)[new DateTime(2026, 6, 30)]
                .SelectMany(c => c.Value).Where(t => t.Id == ciro).OrderByDescending(t => t.Importe).Select(t => importe(t.Importe)));
        }

        [Fact]
        public void TheSepaFileOfACompanyWhoseNameHoldsAnAmpersandIsWellFormed()
        {
            // One transfer of 1,000.00 from the account of "Garcia & Hijos SL" (an ordinary business name) for "NOMINA MAYO",
            // written by the remittance screens' writer (RemesaService) and by the listings' one (ListadoService): the name is
            // escaped, so each file parses and its debtor reads back as the company's name.
            StartFixture.SignIn();
            var transferencias = new List<TrabajadorListadoDto> { new TrabajadorListadoDto { CifEmpresa = "B12345674", NombreEmpresa = "Garcia & Hijos SL",
                NifCif = "12345678Z", IdFichaReferida = 1, Importe = 1000m, Titular = "Ana Garcia", NombreTrabajador = "Ana Garcia", BIC = "CAIXESBBXXX", IBAN = "ES9121000418450200051332" } };
            var cuenta = new Ralrolio.Evolution.Application.Dto.Bancos.CuentaBancoDto { IBAN = "ES7921000813610123456789", CodigoSwiftBic = "CAIXESBBXXX", Sufijo = "000" };
            XNamespace pain = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03";
            foreach (string xml in new[] {
                ContainerBootstrapper.Resolve<IRemesaService>().GetXMLTransferenciasNorma34SEPA(new DateTime(2026, 5, 29), transferencias, cuenta, MetodoPagoEnum.TRF, "NOMINA MAYO"),
                ContainerBootstrapper.Resolve<IListadoService>().GetXMLTransferenciasNorma34SEPA(new DateTime(2026, 5, 29), transferencias, cuenta, MetodoPagoNorma34SEPAEnum.TRF, "NOMINA MAYO") })
                Assert.Equal("Garcia & Hijos SL", (string)XDocument.Parse(xml).Root.Element(pain + "CstmrCdtTrfInitn").Element(pain + "PmtInf").Element(pain + "Dbtr").Element(pain + "Nm"));
        }

        [Fact]
        public void TheSepaFileControlSumsAddOnlyTheTransfersItWrites()
        {
            // One file for two workers: Ana nets 1,000.00, Luis -50.00 (his advance exceeded the month's pay). Only amounts above
            // zero are written, so Ana's is the one transfer: NbOfTxs 1 and both CtrlSums 1000.00 (not 1,000.00 - 50.00 = 950.00).
            StartFixture.SignIn();
            Func<string, string, decimal, string, TrabajadorListadoDto> pago = (nif, nombre, importe, iban) => new TrabajadorListadoDto { CifEmpresa = "B12345674",
                NombreEmpresa = "Garcia Hijos SL", NifCif = nif, IdFichaReferida = 1, Importe = importe, Titular = nombre, NombreTrabajador = nombre, BIC = "CAIXESBBXXX", IBAN = iban };
            var transferencias = new List<TrabajadorListadoDto> { pago("12345678Z", "Ana Garcia", 1000m, "ES9121000418450200051332"), pago("87654321X", "Luis Perez", -50m, "ES4421000418450200051111") };
            var cuenta = new Ralrolio.Evolution.Application.Dto.Bancos.CuentaBancoDto { IBAN = "ES7921000813610123456789", CodigoSwiftBic = "CAIXESBBXXX", Sufijo = "000" };
            XNamespace pain = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03";
            XElement inicio = XDocument.Parse(ContainerBootstrapper.Resolve<IRemesaService>().GetXMLTransferenciasNorma34SEPA(new DateTime(2026, 5, 29), transferencias, cuenta, MetodoPagoEnum.TRF, "NOMINA MAYO"))
                .Root.Element(pain + "CstmrCdtTrfInitn");
            Assert.Equal(new[] { "1 1000.00", "1 1000.00" }, new[] { inicio.Element(pain + "GrpHdr"), inicio.Element(pain + "PmtInf") }
                .Select(x => (string)x.Element(pain + "NbOfTxs") + " " + (string)x.Element(pain + "CtrlSum")));
        }

        [Fact]
        public void AGarnishmentWithSalariesAndDietsReferencesIsPaidAsTwoTransfers()
        {
            // A garnishment of 300.00 paid to the court's account, with a salaries reference (260.00 withheld from pay) and a
            // diets reference (40.00 from diets and mileage): the remittance pays it as two transfers, 260.00 and 40.00.
            StartFixture.SignIn();
            var cuenta = new Ralrolio.Evolution.Application.Dto.Bancos.CuentaBancoDto { IBAN = "ES7921000813610123456789", CodigoSwiftBic = "CAIXESBBXXX", Sufijo = "000" };
            var embargo = new TrabajadorListadoDto { NifCif = "12345678Z", Titular = "Juzgado 1", IBAN = "ES9121000418450200051332", BIC = "CAIXESBBXXX", CuentaPagoRemesaDto = cuenta,
                ReferenciaEmbargo = "EXP 12/2026", ReferenciaSueldos = "S-1", ReferenciaDietas = "D-1", ImporteEmbargosSalarios = 260m, ImporteEmbargosDietas = 40m, ImporteEmbargos = 300m };
            List<TrabajadorListadoDto> pagos = ContainerBootstrapper.Resolve<IRemesaService>().RefundirTransferenciasByIBAN(new List<TrabajadorListadoDto> { embargo }, false);
            Assert.Equal(new[] { "260.00 S-1", "40.00 D-1" }, pagos.Select(t => t.Importe.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + t.ReferenciaSueldos + t.ReferenciaDietas));
        }

        /// <summary>
        /// The sample worker's December 2026, calculated as the results screen calculates it (as PayrollTests does).
        /// </summary>
        internal static Nomina CalcularDiciembreDeSelina()
        {
            StartFixture.SignIn();
            StartFixture.ChooseCompany(ContainerBootstrapper.Resolve<IEmpresaService>().GetAllEmpresas().First().Id);
            return CalcularDiciembre(ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Trabajador>().First(t => t.Nombre == "Selina"));
        }

        private static Nomina CalcularDiciembre(Trabajador trabajador)
        {
            var trabajadores = new List<BaseDto> { new TrabajadorListadoDto { Id = trabajador.Id } };

            // 2026 lies beyond the automatic IRPF rules (2014-2021): the screen runs with "no automatic IRPF", the record's rate.
            IList<CalculoNominaDto> calculos = ContainerBootstrapper.Resolve<INominasService>().CalcularNominas(
                trabajadores, Diciembre, new DateTime(2026, 12, 31, 23, 59, 59), true, true, mantenerPorcentajeIrpf: false).ToList();

            Assert.True(calculos.All(c => !c.HasError), string.Join(" | ", calculos.Select(c => c.MensajeError)));
            return ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Nomina>().Where(n => n.Trabajador.Id == trabajador.Id && n.FechaInicio == Diciembre).OrderByDescending(n => n.Id).First();
        }

        /// <summary>
        /// The payroll account the company screen gives the sample company's main centre (the seed gives it a current account only).
        /// </summary>
        /// <summary>
        /// A worker of the sample centre from 1 January 2026, paid 100 % by transfer to one IBAN, as the worker screen's
        /// payment tab saves it; gives the worker's id.
        /// </summary>
        private static int PorTransferencia(string nombre, string nif, decimal salario, string iban)
        {
            var trabajadorService = ContainerBootstrapper.Resolve<ITrabajadorService>();
            TrabajadorDto t = WorkerPayrollTests.TrabajadorDelCentroDeEjemplo(nombre, nif, new DateTime(2026, 1, 1), salario);
            FichaDto ficha = trabajadorService.GetFicha(t.Fichas.Single().Id);
            ficha.DatosParametros.FormasPago.EnableTrackChanges(); // as the worker screen tracks the tab
            ficha.DatosParametros.FormasPago.FormaDePago = FormaPagoTrabajador.TransferenciaSoporteMagnetico;
            ficha.DatosParametros.FormasPago.DatosCCCPago.Add(new DatosCCCPagoDto { CodigoIban = iban, CodigoSwift = "CAIXESBBXXX", Importe = 100 });
            trabajadorService.SaveFicha(t.Id, ficha);
            return t.Id;
        }

        private static string DarCuentaDePagoDeNominas(EmpresaLaboral empresa)
        {
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Centro centro = repositoryFactory.GetById<Centro>(empresa.MainCentro.Id);
            if (!centro.CuentasBanco.Any(c => c.TipoCuenta == TipoCuentaBanco.PagoNominas))
            {
                centro.AddCuentaBanco(CuentaBancoFactory.CreateCuentaBanco(2, repositoryFactory.GetAll<Banco>().FirstOrDefault(b => b.Codigo == "2100"), "CAIXESBBXXX",
                    "ES9121000418450200051332", "21000418450200051332", TipoCuentaBanco.PagoNominas));
                repositoryFactory.SaveOrUpdate(centro);
            }
            return centro.CuentasBanco.First(c => c.TipoCuenta == TipoCuentaBanco.PagoNominas).IBAN;
        }
    }
}
