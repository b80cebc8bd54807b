using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf;
using Caliburn.Micro;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The retention certificates screen (CertificadoRetencionesViewModel) on Álava's and the non-residents' forms, a selection
    /// with nothing to certify, the certificates after the 190 and 296 screens store their returns again, and the returns summary
    /// of the mass 111 calculation, for a company of its own.
    /// </summary>
    [Collection("Start")]
    public class RetentionCertificateTests
    {
        private const string NifEmpresa = "B57000001";
        private const string Residente = "57000001K", NoResidente1 = "57000002E", NoResidente2 = "57000003T";
        private static int empresaId;

        /// <summary>
        /// A company of its own (quarterly 111, its fiscal address saved without a province) with three workers in force since
        /// 2024 and their 2026 accumulated as the worker's accumulated-IRPF screen saves them: the resident 2,750.00 paid and 440.00
        /// withheld a month from January to June, the non-resident 1 1,500.00 and 360.00 from January to June, the non-resident 2
        /// 1,200.00 and 228.00 from January to March. Made once a run.
        /// </summary>
        private static void Empresa()
        {
            StartFixture.SignIn();
            if (empresaId != 0)
            {
                StartFixture.ChooseCompany(empresaId);
                return;
            }
            var ids = new Dictionary<string, int>();
            using (var context = new RalrolioUnitOfWork())
            {
                Empresa empresa = EmpresaFactory.CreateEmpresa().WithName("RCT").WithRazonSocial("Retenciones RCT").WithCodigo("RCT").WithCifNif(NifEmpresa);
                var empresaLaboral = EmpresaLaboralFactory.CreateEmpresa(empresa,
                    context.Set<TipoCondicionCalculoEmpresa>().ToList().Select(CentroFactory.CreateCondicionCalculoEmpresa).ToList(),
                    context.Set<Regimen>().FirstOrDefault(), null, null, null, null, null);
                empresaLaboral.Modelo111Trimestral = true;
                context.Set<EmpresaLaboral>().Add(empresaLaboral);
                context.SaveChanges();
                foreach (var (nif, noResidente, codigo) in new[] { (Residente, false, "571"), (NoResidente1, true, "572"), (NoResidente2, true, "573") })
                {
                    Trabajador trabajador = TrabajadorFactory.CreateTrabajador(empresaLaboral.Id);
                    trabajador.Empresa = empresaLaboral;
                    trabajador.NifCif = nif;
                    trabajador.Nombre = "Trabajador " + codigo;
                    trabajador.Apellido = "Retenciones";
                    trabajador.CodigoTrabajador = codigo;
                    Ficha ficha = TrabajadorFactory.CreateFicha(trabajador, context.Set<ClavePercepcionIrpf>().First(c => c.Codigo == "A"));
                    ficha.DatosIdentificacion.CentroTrabajo = empresaLaboral.MainCentro;
                    ficha.DatosContrato.FechaAlta = new DateTime(2024, 1, 1);
                    ficha.DatosIrpf.TrabajadorNoResidente = noResidente;
                    trabajador.Fichas.Add(ficha);
                    context.Set<Trabajador>().Add(trabajador);
                    context.SaveChanges();
                    ids[nif] = trabajador.Id;
                }
                empresaId = empresaLaboral.Empresa.Id;
            }
            StartFixture.ChooseCompany(empresaId);
            var acumulados = ContainerBootstrapper.Resolve<IAcumuladoIRPFService>();
            foreach (var (nif, meses, irpf, pagado, retenido) in new[] { (Residente, 6, 16m, 2750m, 440m), (NoResidente1, 6, 24m, 1500m, 360m), (NoResidente2, 3, 19m, 1200m, 228m) })
            {
                var anyo = acumulados.GetDatosAcumuladoIRPF(ids[nif], 2026).Single();
                foreach (var mes in anyo.Acumulados.Where(a => a.Mes <= meses))
                {
                    mes.EnableTrackChanges(); // as the screen's grid tracks its rows
                    mes.IRPF = irpf;
                    mes.Retribuciones = pagado;
                    mes.Retenciones = retenido;
                }
                acumulados.SaveDatosAcumuladoIRPF(anyo);
            }
        }

        /// <summary>The screen's ticked workers: those of the company's centres in force in the year, with these NIFs.</summary>
        private static List<TrabajadorListadoDto> Marcados(int ejercicio, params string[] nifs)
        {
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            var centros = listado.GetEmpresasCentros().Single(e => e.IdEmpresaOriginal == empresaId).Centros.ToList();
            return listado.GetTrabajadores(centros, ejercicio).Where(t => nifs.Contains(t.NifCif)).ToList();
        }

        private static string Carpeta => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "h57retenciones")).FullName;

        [Fact]
        public void AlavasFormPrintsTheAmountPaidAndTheDateChosen()
        {
            // ClickImprimirAlava for the resident, signed on 31 January 2027: key A, January to June of 2026,
            // 6 x 2,750.00 = 16,500.00 paid, 6 x 440.00 = 2,640.00 withheld.
            Empresa();
            var helper = new DeclaracionHelper(ContainerBootstrapper.Resolve<IDeclaracionService>());
            Dictionary<string, string> pagina = Assert.Single(TaxProcessScreensTests.Paginas(helper.ImprimirCertificadoRetencionesAlava(
                Marcados(2026, Residente), Path.Combine(Carpeta, "alava.pdf"), 2026, new DateTime(2027, 1, 31))));
            Assert.Equal(new[] { Residente, NifEmpresa, "16500.00", "2640.00", "31", CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(1), "2027" },
                new[] { "NIF", "NIF2", "ImporteRD", "RetenciónRD", "a", "de", "año" }.Select(n => pagina[n + Residente]));
        }

        [Fact]
        public void TheNonResidentsFormPrintsEachWorkersOwn296FiguresWithAndWithoutTheCompanysProvince()
        {
            // ClickImprimirNoResidentes for the whole grid, from the company's 296 (calculated, or as the 296 screen stores it),
            // one page for each non-resident and none for the resident (he printed 0/0):
            // non-resident 1: 6 x 1,500.00 = 9,000.00 paid, 6 x 360.00 = 2,160.00 withheld;
            // non-resident 2: 3 x 1,200.00 = 3,600.00 paid, 3 x 228.00 = 684.00 withheld.
            Empresa();
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            foreach (var provincia in new[] { null, "01" })
            {
                // The company's fiscal address saved without a province (the company screen allows it), then with Álava.
                Empresa empresa = repositoryFactory.GetById<Empresa>(empresaId);
                if (provincia == null) { if (empresa.DomicilioFiscal.Provincia != null) empresa.DomicilioFiscal.UnassignProvincia(); }
                else empresa.DomicilioFiscal.WithProvincia(repositoryFactory.GetAll<Provincia>().First(p => p.Codigo == provincia));
                repositoryFactory.SaveOrUpdate(empresa);
                // The screen opened again (its services with a store of their own) prints without a province an empty one
                // (it threw NullReferenceException), with Álava's its name.
                var service = ContainerBootstrapper.Resolve<IDeclaracionService>();
                List<Dictionary<string, string>> paginas = TaxProcessScreensTests.Paginas(service.ImprimirCertificadoRetencionesNoResidentes(
                    Marcados(2026, Residente, NoResidente1, NoResidente2), Path.Combine(Carpeta, "noresidentes.pdf"), 2026));
                Assert.Equal(2, paginas.Count);
                foreach (var (nif, pagado, retenido) in new[] { (NoResidente1, "9000.00", "2160.00"), (NoResidente2, "3600.00", "684.00") })
                {
                    Dictionary<string, string> pagina = paginas.Single(x => x.ContainsKey("NIF" + nif));
                    Assert.Equal(new[] { nif, NifEmpresa, pagado, retenido, provincia == null ? "" : "Araba/Álava" },
                        new[] { "NIF", "NIF2", "importeintegro", "retenciones", "provincia" }.Select(n => pagina[n + nif]));
                }
            }
        }

        [Fact]
        public void TheNonResidentsFormTakesThe296StoredLastByTheScreensTraspasarCalculos()
        {
            // Modelo296ViewModel on its unsaved, calculated return: the non-resident 1's amount paid corrected on the grid to
            // 9,100.00 and the return stored (TraspasarDatosIdentificativos), then "Traspasar cálculos" (it threw
            // NullReferenceException deleting the unsaved return, and saved the corrected one, not the one on screen): the
            // calculation, 6 x 1,500.00 = 9,000.00 paid and 2,160.00 withheld, stored again. The certificate takes the latest
            // stored 296 (it took the first).
            Empresa();
            var service = ContainerBootstrapper.Resolve<IDeclaracionService>();
            var pantalla = new Modelo296ViewModel<Modelo296AEATDto>(service.GetModelo296Calculado<Modelo296AEATDto, Modelo296AEAT>(NifEmpresa, 2026),
                service, ContainerBootstrapper.Resolve<IAsesorDeskService>(), ContainerBootstrapper.Resolve<IEventAggregator>(), null, 2026);
            pantalla.Modelo.Registros.First(r => r.NIF == NoResidente1).Percepcion = 9100m;
            pantalla.TraspasarDatosIdentificativos();
            pantalla.TraspasarCalculos();
            var certificado = service.DictionaryCertificadosNoResidentes(Marcados(2026, NoResidente1), 2026)[NoResidente1];
            Assert.Equal(new[] { 9000m, 2160m }, new[] { certificado.ImporteIntegro, certificado.Retenciones });
        }

        [Fact]
        public void TheNonResidentsFormMarkedSubstituteTakesTheNextReceiptNumber()
        {
            // Modelo296ViewModel, built as the returns screen builds it, on the calculated return with receipt 2960000000123:
            // ticking "Sustitutiva" keeps that receipt as the previous return's and numbers the new one 2960000000123 + 1 =
            // 2960000000124 (the screen's constructor wired no handler, so nothing moved).
            Empresa();
            var service = ContainerBootstrapper.Resolve<IDeclaracionService>();
            var pantalla = new Modelo296ViewModel<Modelo296AEATDto>(service.GetModelo296Calculado<Modelo296AEATDto, Modelo296AEAT>(NifEmpresa, 2026),
                service, ContainerBootstrapper.Resolve<IAsesorDeskService>(), ContainerBootstrapper.Resolve<IEventAggregator>(), null, 2026);
            pantalla.Modelo.Justificante = "2960000000123";
            pantalla.Modelo.Sustitutiva = true;
            Assert.Equal(new[] { "2960000000123", "2960000000124" }, new[] { pantalla.Modelo.JustificanteDeclaracionAnterior, pantalla.Modelo.Justificante });
        }

        [Fact]
        public void TheCommonFormTakesThe190StoredLastByTheScreensTraspasarCalculos()
        {
            // The same on Modelo190ViewModel: the resident's amount paid corrected to 16,600.00 and stored. ClickImprimir for the
            // whole grid, a non-resident first (no record in the 190), prints the stored 16,600.00 for the resident (it looked the
            // 190 up by the first worker's NIF and printed the calculated 16,500.00). Then "Traspasar cálculos": 6 x 2,750.00 =
            // 16,500.00 paid and 6 x 440.00 = 2,640.00 withheld stored again, and certified.
            Empresa();
            var service = ContainerBootstrapper.Resolve<IDeclaracionService>();
            var pantalla = new Modelo190ViewModel<Modelo190AEATDto>(service.GetModelo190Calculado<Modelo190AEATDto, Modelo190AEAT>(NifEmpresa, 2026),
                service, ContainerBootstrapper.Resolve<IAsesorDeskService>(), ContainerBootstrapper.Resolve<IEventAggregator>(), null, 2026);
            pantalla.Modelo.Registros.First(r => r.NIF == Residente).Percepcion = 16600.00m;
            pantalla.TraspasarDatosIdentificativos();
            Dictionary<string, string> pagina = Assert.Single(TaxProcessScreensTests.Paginas(new DeclaracionHelper(service).ImprimirCertificadoRetenciones(
                Marcados(2026, Residente, NoResidente1, NoResidente2).OrderBy(t => t.NifCif == Residente), Path.Combine(Carpeta, "comun.pdf"), 2026, null)));
            Assert.Equal("16600.00", pagina["Importe integro satisfecho" + Residente]);
            pantalla.TraspasarCalculos();
            var certificado = service.DictionaryCertificadosRetenciones(Marcados(2026, Residente), 2026)[Residente];
            Assert.Equal(new[] { 16500m, 2640m }, new[] { certificado.ImporteIntegroSatisfecho, certificado.RetencionesPracticadas });
        }

        [Fact]
        public void ASelectionWithNothingToCertifyPrintsNoFileSoTheScreenShowsItsMessage()
        {
            // The common and Álava's forms of the two non-residents (they go to the 296, none to the 190), and the common form of
            // the resident in 2025 (nothing accumulated): no certificate, no file, an empty path back, on which the screen shows
            // its no-data message.
            Empresa();
            var helper = new DeclaracionHelper(ContainerBootstrapper.Resolve<IDeclaracionService>());
            string comun = Path.Combine(Carpeta, "vacio-comun.pdf"), alava = Path.Combine(Carpeta, "vacio-alava.pdf"), anterior = Path.Combine(Carpeta, "vacio-2025.pdf");
            foreach (var fichero in new[] { comun, alava, anterior }) File.Delete(fichero);
            Assert.Equal(string.Empty, helper.ImprimirCertificadoRetenciones(Marcados(2026, NoResidente1, NoResidente2), comun, 2026, null));
            Assert.Equal(string.Empty, helper.ImprimirCertificadoRetencionesAlava(Marcados(2026, NoResidente1, NoResidente2), alava, 2026, null));
            Assert.Equal(string.Empty, helper.ImprimirCertificadoRetenciones(Marcados(2025, Residente), anterior, 2025, null));
            Assert.False(File.Exists(comun) || File.Exists(alava) || File.Exists(anterior));
        }

        [Fact]
        public void TheReturnsSummaryShowsTheOnlyReturnOfTheSecondQuarterUnderTheSecondQuarter()
        {
            // CalculoDeclaracionesMasivoViewModel.CalcularDeclaraciones for the 2T of 2026 and the company: its 111 of the year
            // calculated, the 2T's declared and saved (the only one: no other quarter is calculated), summed up for the results.
            // The resident's April to June: 3 x 2,750.00 = 8,250.00 paid, 3 x 440.00 = 1,320.00 withheld, the result 1,320.00.
            Empresa();
            var service = ContainerBootstrapper.Resolve<IDeclaracionService>();
            TipoPeriodoDto segundo = service.GetAllTiposPeriodo().Single(p => p.Codigo == "2T");
            Assert.DoesNotContain(NifEmpresa, service.GetEmpresasNifCifConFicheroGeneradoModelo111_216(2026, segundo, TipoDeclaracionEnum.Modelo111));
            Assert.Contains(EAgenciaTributariaPresentacionIrpf.AEAT, service.GetAgenciasTributariaParaCalcular(NifEmpresa));
            EmpresaLaboralDto empresaLaboral = ContainerBootstrapper.Resolve<IEmpresaLaboralService>().GetEmpresaLaboralWithoutCentros(empresaId);
            IList<Modelo111AEATDto> calculados = service.GetModelo111Calculado<Modelo111AEATDto, Modelo111AEAT>(NifEmpresa, 2026, typeof(PeriodoTrimestral));
            var guardados = service.GetModelo111Declarado<Modelo111AEATDto, Modelo111AEAT>(empresaLaboral, 2026, typeof(PeriodoTrimestralDto), calculados, segundo)
                .Cast<DeclaracionDto>().Select(x => x.IsNew && x.Resumen != 0 ? service.SaveOrUpdate(x) : x).ToList();
            Assert.Equal("2T", Assert.Single(guardados, d => d.Resumen != 0).Periodo.Codigo);

            DeclaracionResumenDto resumen = service.GetResumen(TipoDeclaracionEnum.Modelo111, "111", "111", NifEmpresa, "RCT", "2T", guardados, typeof(PeriodoTrimestralDto), true, 2026);
            Assert.Equal(new decimal?[] { null, 1320m, null, null }, new[] { resumen.T1, resumen.T2, resumen.T3, resumen.T4 });
        }
    }
}
