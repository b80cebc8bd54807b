using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using System.Data.Entity.Core.Objects;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using iTextSharp.text.pdf;
using System.IO;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>The IRPF and tax-return process screens the menu opens, followed through their service calls.</summary>
    [Collection("Start")]
    public class TaxProcessScreensTests
    {
        /// <summary>
        /// The contribution figures of 2020 (rate groups and bases of the general regime, the CNAE percentages) as the seeded 2026
        /// ones, and a 2020 calendar line of the sample centre on the 2026 calendars (no holidays fall in 2020): the payroll of a
        /// year the IRPF rules cover can then be simulated. Made once a run.
        /// </summary>
        private static void Anyo2020ComoEl2026(int centroId)
        {
            using (var c = new RalrolioUnitOfWork())
            {
                if (c.Set<CotizacionRegimenGeneral>().Any(x => x.Ejercicio == 2020)) return;
                foreach (var g in c.Set<GrupoTarifa>().ToList().Where(x => x.Anyo == 2026 && ObjectContext.GetObjectType(x.GetType()) == typeof(GrupoTarifa)))
                {
                    var n = Copia(c, g, x => x.Anyo = 2020);
                    n.Regimen = g.Regimen;
                    n.Limites = g.Limites.Select(l => Copia(c, l, x => { x.Anyo = 2020; x.Regimen = l.Regimen; x.GrupoTarifa = n; })).ToList();
                }
                foreach (var g in c.Set<CotizacionRegimenGeneral>().Where(x => x.Ejercicio == 2026).ToList())
                    Copia(c, g, x => { x.Ejercicio = 2020; x.Regimen = g.Regimen; });
                foreach (var g in c.Set<PorcentajeCNAE>().Where(x => x.Anyo == 2026).ToList())
                    Copia(c, g, x => { x.Anyo = 2020; x.LineaCodigoCnae = g.LineaCodigoCnae; });
                var centro = c.Set<Centro>().Single(x => x.Id == centroId);
                foreach (var d in centro.DatosCalendarios.Where(x => x.Ejercicio == 2026).ToList())
                {
                    var n = (DatosCalendario)c.Entry(d).CurrentValues.ToObject();
                    n.Ejercicio = 2020;
                    centro.DatosCalendarios.Add(n);
                    c.ChangeTracker.DetectChanges();
                    c.Entry(n).Reference(x => x.Calendario).CurrentValue = d.Calendario;
                }
                c.SaveChanges();
            }
        }

        private static T Copia<T>(RalrolioUnitOfWork c, T original, Action<T> cambios) where T : class
        {
            var copia = (T)c.Entry(original).CurrentValues.ToObject();
            cambios(copia);
            c.Set<T>().Add(copia);
            return copia;
        }

        [Fact]
        public void CalculoMasivoIRPFCalculatesAndSavesTheRateOfTheTickedWorkers()
        {
            // Olga, hired on 1 January 2020 (a year the IRPF rules cover) at 1,800 a month, no extra pays, single, no children.
            var enero = new DateTime(2020, 1, 1);
            TrabajadorDto olga = WorkerPayrollTests.TrabajadorDelCentroDeEjemplo("Olga", "48484848Z", enero, 1800m);
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            var service = ContainerBootstrapper.Resolve<ICalculoIRPFService>();
            TrabajadorListadoDto trabajador = listado.GetTrabajadores(listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList(), enero, false).Single(t => t.Id == olga.Id);
            Anyo2020ComoEl2026(trabajador.IdCentro);

            // The worker grid of January: no rate calculated yet this month (no warning); Save: nothing to confirm.
            Assert.False(service.ImporteIrpfYaCalculado(enero.Month, enero.Year, trabajador.IdFichaReferida));
            Assert.False(service.TieneDatosCalculoIRPFMesActual(enero.Month, enero.Year, trabajador.Id, trabajador.IdFichaReferida));

            // The results window: the rate of the ticked worker, saved to its record, without regularisation.
            var causas = new ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto>(Enum.GetValues(typeof(CausaRegularizacion)).Cast<CausaRegularizacion>()
                .Select(c => new CausaRegularizacionImporteIrpfCalculadoDto { CausaRegularizacion = c }));
            TrabajadorListadoDto linea = service.CalculateIRPF(trabajador, enero, true, false, causas);

            // The year's pay 12 x 1,800 = 21,600, less the simulated payslips' contributions 1,478.40: 20,121.60 (no reduction for work
            // income above 16,825), less 2,000 other expenses: base 18,121.60. Scale of 2020: 12,450 x 19% + 5,671.60 x 24% = 3,726.684;
            // on the personal minimum 5,550 x 19% = 1,054.50; quota 2,672.184, of 21,600: 12.37%.
            Assert.True(string.IsNullOrEmpty(linea.ObservacionesCalculoIRPF), linea.ObservacionesCalculoIRPF);
            Assert.Equal(18m, linea.IRPFAnterior);
            Assert.Equal(12.37m, Math.Round(linea.IRPFCalculado, 2));
            Assert.Equal(linea.IRPFCalculado, linea.IRPFAplicado);
            Assert.Equal(12.37m, Math.Round(ContainerBootstrapper.Resolve<IRepositoryFactory>().GetById<Trabajador>(olga.Id).UltimaFicha().DatosIrpf.PorcentajeAplicado, 2));
            // The month now counts as calculated: the grid warns and Save asks before calculating it again.
            Assert.True(service.ImporteIrpfYaCalculado(enero.Month, enero.Year, trabajador.IdFichaReferida));
            Assert.True(service.TieneDatosCalculoIRPFMesActual(enero.Month, enero.Year, trabajador.Id, trabajador.IdFichaReferida));
        }

        private const string NifEmpresa = "B40000002";
        private static int empresaId, trabajadorId;

        /// <summary>
        /// A company of its own (quarterly 111, its fiscal address in Madrid) with one worker in force since 2024 and January to June 2025 accumulated as the
        /// worker's accumulated-IRPF screen saves them: 2,000 paid and 300 withheld a month. Made once a run.
        /// </summary>
        private static void EmpresaConAcumulados()
        {
            StartFixture.SignIn();
            if (empresaId != 0)
            {
                StartFixture.ChooseCompany(empresaId);
                return;
            }
            using (var context = new RalrolioUnitOfWork())
            {
                Empresa empresa = EmpresaFactory.CreateEmpresa().WithName("CRT").WithRazonSocial("CRT").WithCodigo("CRT").WithCifNif(NifEmpresa);
                empresa.DomicilioFiscal.WithProvincia(context.Set<Provincia>().First(p => p.Codigo == "28"));
                var empresaLaboral = EmpresaLaboralFactory.CreateEmpresa(empresa,
                    context.Set<TipoCondicionCalculoEmpresa>().ToList().Select(CentroFactory.CreateCondicionCalculoEmpresa).ToList(),
                    context.Set<Regimen>().FirstOrDefault(), null, null, null, null, null);
                empresaLaboral.Modelo111Trimestral = true;
                context.Set<EmpresaLaboral>().Add(empresaLaboral);
                context.SaveChanges();
                Trabajador trabajador = TrabajadorFactory.CreateTrabajador(empresaLaboral.Id);
                trabajador.Empresa = empresaLaboral;
                trabajador.NifCif = "32222222G";
                trabajador.Nombre = "Trabajador";
                trabajador.Apellido = "Certificado";
                trabajador.CodigoTrabajador = "322";
                Ficha ficha = TrabajadorFactory.CreateFicha(trabajador, context.Set<ClavePercepcionIrpf>().First(c => c.Codigo == "A"));
                ficha.DatosIdentificacion.CentroTrabajo = empresaLaboral.MainCentro;
                ficha.DatosContrato.FechaAlta = new DateTime(2024, 1, 1);
                trabajador.Fichas.Add(ficha);
                context.Set<Trabajador>().Add(trabajador);
                context.SaveChanges();
                empresaId = empresaLaboral.Empresa.Id;
                trabajadorId = trabajador.Id;
            }
            StartFixture.ChooseCompany(empresaId);
            var acumulados = ContainerBootstrapper.Resolve<IAcumuladoIRPFService>();
            var anyo = acumulados.GetDatosAcumuladoIRPF(trabajadorId, 2025).Single();
            foreach (var mes in anyo.Acumulados.Where(a => a.Mes <= 6))
            {
                mes.EnableTrackChanges(); // as the screen's grid tracks its rows
                mes.IRPF = 15m;
                mes.Retribuciones = 2000m;
                mes.Retenciones = 300m;
            }
            acumulados.SaveDatosAcumuladoIRPF(anyo);
        }

        [Fact]
        public void CalculoDeclaracionesMasivoDeclaresTheQuarters111OfEachTickedCompanyWithoutAFile()
        {
            // CalculoDeclaracionesMasivoViewModel.CalcularDeclaraciones for the 1T of 2025 and the ticked company: no file generated
            // for it yet, so its 111 of the year is calculated, the quarter's declared one saved and summed up for the results screen.
            EmpresaConAcumulados();
            var service = ContainerBootstrapper.Resolve<IDeclaracionService>();
            TipoPeriodoDto primero = service.GetAllTiposPeriodo().Single(p => p.Codigo == "1T");
            Assert.DoesNotContain(NifEmpresa, service.GetEmpresasNifCifConFicheroGeneradoModelo111_216(2025, primero, TipoDeclaracionEnum.Modelo111));
            Assert.Contains(EAgenciaTributariaPresentacionIrpf.AEAT, service.GetAgenciasTributariaParaCalcular(NifEmpresa));
            EmpresaLaboralDto empresaLaboral = ContainerBootstrapper.Resolve<IEmpresaLaboralService>().GetEmpresaLaboralWithoutCentros(empresaId);
            IList<Modelo111AEATDto> calculados = service.GetModelo111Calculado<Modelo111AEATDto, Modelo111AEAT>(NifEmpresa, 2025, typeof(PeriodoTrimestral));
            IList<Modelo111AEATDto> declarados = service.GetModelo111Declarado<Modelo111AEATDto, Modelo111AEAT>(empresaLaboral, 2025, typeof(PeriodoTrimestralDto), calculados, primero);

            // The worker's quarter: 3 x 2,000 = 6,000 paid (C02), 3 x 300 = 900 withheld (C03), the result 900.
            Modelo111AEATDto nuevo = Assert.Single(declarados, d => d.IsNew && d.Resumen != 0);
            Assert.Equal(new[] { 1m, 6000m, 900m, 900m }, new[] { nuevo.C_01, nuevo.C_02, nuevo.C_03, nuevo.C_30 });
            var guardado = service.SaveOrUpdate(nuevo);
            DeclaracionResumenDto resumen = service.GetResumen(TipoDeclaracionEnum.Modelo111, "111", "111", NifEmpresa, "CRT", "1T",
                new List<DeclaracionDto> { guardado }, typeof(PeriodoTrimestralDto), true, 2025);
            Assert.Equal(900m, resumen.T1);
            Assert.Equal("1T", Assert.Single(service.GetModelo111Declarado<Modelo111AEATDto, Modelo111AEAT>(empresaLaboral, 2025, typeof(PeriodoTrimestralDto), null), d => !d.IsNew).Periodo.Codigo);

            // The 2T, as CalcularDeclaraciones goes on for it: the year's returns read again for the 2T, the chosen period's saved ones
            // recalculated (none yet: the 1T's is not deleted), the 2T's new one saved (April to June: the same 6,000 and 900).
            TipoPeriodoDto segundo = service.GetAllTiposPeriodo().Single(p => p.Codigo == "2T");
            IList<Modelo111AEATDto> leidos = service.GetModelo111Declarado<Modelo111AEATDto, Modelo111AEAT>(empresaLaboral, 2025, typeof(PeriodoTrimestralDto), calculados, segundo);
            Assert.Empty(leidos.Where(x => !x.IsNew && x.Periodo != null && x.Periodo.Codigo == segundo.Codigo && (x.Estado == null || x.Estado.SD || x.Estado.CD)));
            service.SaveOrUpdate(Assert.Single(leidos, d => d.IsNew && d.Resumen != 0));
            IList<Modelo111AEATDto> guardados = service.GetModelo111Declarado<Modelo111AEATDto, Modelo111AEAT>(empresaLaboral, 2025, typeof(PeriodoTrimestralDto), null);
            Assert.Equal(new[] { "1T 900", "2T 900" }, guardados.Where(d => !d.IsNew).Select(d => d.Periodo.Codigo + " " + d.C_30.ToString("0")).OrderBy(x => x));
            Assert.Equal(guardado.Id, guardados.Single(d => d.Periodo.Codigo == "1T").Id);
        }

        [Fact]
        public void CertificadoRetencionesPrintsTheYearsCertificateOfTheTickedWorker()
        {
            // CertificadoRetencionesViewModel: the ticked company's workers of 2025, the ticked one's certificate from the company's
            // form 190 (calculated: no 190 saved), printed into one PDF, on the common form signed on the date chosen, on Álava's,
            // and on the non-residents' form.
            EmpresaConAcumulados();
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            var service = ContainerBootstrapper.Resolve<IDeclaracionService>();
            var centros = listado.GetEmpresasCentros().Single(e => e.IdEmpresaOriginal == empresaId).Centros.ToList();
            List<TrabajadorListadoDto> trabajadores = listado.GetTrabajadores(centros, 2025).Where(t => t.Id == trabajadorId).ToList();
            TrabajadorListadoDto trabajador = Assert.Single(trabajadores);

            // Key A, January to June: 6 x 2,000 = 12,000 paid, 6 x 300 = 1,800 withheld.
            CertificadoRetencionesDto certificado = service.DictionaryCertificadosRetenciones(trabajadores, 2025)["32222222G"];
            Assert.Equal(new[] { 12000m, 1800m }, new[] { certificado.ImporteIntegroSatisfecho, certificado.RetencionesPracticadas });

            string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "h47retenciones")).FullName;
            var helper = new DeclaracionHelper(service);
            // The common form signed on 31 January: page 1 only (work income); its fields carry the worker's NIF as their suffix.
            Dictionary<string, string> comun = Assert.Single(Paginas(helper.ImprimirCertificadoRetenciones(trabajadores, Path.Combine(carpeta, "comun.pdf"), 2025, new DateTime(2026, 1, 31))));
            Assert.Equal(new[] { "32222222G", "B40000002", "12000.00", "1800.00", "2025", "31" }, new[] { "NIF", "NIF2", "Importe integro satisfecho",
                "Retenciones practicadas", "Datos correspondientes al ejercicio", "día" }.Select(n => comun[n + "32222222G"]));
            Assert.Equal("32222222G", Assert.Single(Paginas(helper.ImprimirCertificadoRetencionesAlava(trabajadores, Path.Combine(carpeta, "alava.pdf"), 2025, null)))["NIF32222222G"]);
            // A resident has no record in the company's 296: no non-residents' certificate (it printed 0/0), the no-data message.
            Assert.Equal(string.Empty, service.ImprimirCertificadoRetencionesNoResidentes(trabajadores, Path.Combine(carpeta, "noresidentes.pdf"), 2025));
        }

        /// <summary>
        /// The pages of a printed file, each with the values of its form fields by name, read from the page's widgets (a merged
        /// file holds no form of its own).
        /// </summary>
        internal static List<Dictionary<string, string>> Paginas(string fichero)
        {
            var reader = new PdfReader(fichero);
            try
            {
                return Enumerable.Range(1, reader.NumberOfPages).Select(p =>
                {
                    var campos = new Dictionary<string, string>();
                    PdfArray widgets = reader.GetPageN(p).GetAsArray(PdfName.Annots);
                    for (int i = 0; widgets != null && i < widgets.Size; i++)
                    {
                        PdfDictionary widget = widgets.GetAsDict(i);
                        PdfString nombre = widget.GetAsString(PdfName.T);
                        if (nombre != null) campos[nombre.ToUnicodeString()] = (PdfReader.GetPdfObject(widget.Get(PdfName.V)) as PdfString)?.ToUnicodeString() ?? string.Empty;
                    }
                    return campos;
                }).ToList();
            }
            finally
            {
                reader.Close();
            }
        }
    }
}
