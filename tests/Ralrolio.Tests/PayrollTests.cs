using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Reports;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Ralrolio.Tests
{
    [Collection("Start")]
    public class PayrollTests
    {
        [Fact]
        public void TheCalculationFindsTheGeneralRegimesFiguresOf2026ByTheRegime()
        {
            StartFixture.SignIn();
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            var marzo = new DateTime(2026, 3, 1);

            CotizacionRegimenGeneral tipos = CalculoNominaFactory.ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenGeneral>(repositoryFactory, marzo, "0111");
            Assert.Equal(new[] { 23.60m, 4.70m, 5.50m, 1.55m, 0.75m, 0.15m, 5101.20m },
                new[] { tipos.ContingenciasComunesEmpresa, tipos.ContingenciasComunesTrabajador, tipos.DesempleoContratosIndefinidosEmpresa,
                        tipos.DesempleoContratosIndefinidosTrabajador, tipos.EquidadIntergeneracionalMEIEmpresa, tipos.EquidadIntergeneracionalMEITrabajador,
                        tipos.LimiteMaximoMensualBAT });

            Regimen general = repositoryFactory.GetAll<Regimen>().Single(r => r.CodigoSeguridadSocial == "0111");
            GrupoTarifa grupo = CalculoNominaFactory.ObtenerGrupoTarifaPorRegimenYFecha(repositoryFactory, general, marzo);
            LimiteGrupoTarifa auxiliares = grupo.ObtenerLimiteDelGrupo(7);
            Assert.Equal(1424.50m, auxiliares.MinimoMes);
            Assert.Equal(5101.20m, auxiliares.MaximoMes);
            Assert.Equal(5101.20m / 30, CalculoNominaFactory.ObtenerLimiteMaximoDiarioCP(repositoryFactory,
                repositoryFactory.GetAll<Trabajador>().First().UltimaFicha(), marzo));
        }

        [Fact]
        public void TheStartsSeedMakesTheSampleCompanyWorkersWithTheirSalary()
        {
            StartFixture.SignIn();
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();

            var trabajadores = repositoryFactory.GetAll<Trabajador>().ToList();

            Trabajador selina = Assert.Single(trabajadores, t => t.Nombre == "Selina");
            Assert.All(trabajadores.Where(t => t.Empresa.Id == selina.Empresa.Id), t => Assert.Contains(t.UltimaFicha().DatosConceptosSalariales.ConceptosSalarialesTrabajador,
                c => c.ConceptoSalarialMaestro.Codigo == 2));
        }

        [Fact]
        public void AnAgreementTakesTheDefaultSalaryConceptsThoseWithoutACraConceptToo()
        {
            StartFixture.SignIn();
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();

            var conceptos = ConvenioHelper.GetConceptosSalarialesPorDefecto(repositoryFactory, null, null, null);

            Assert.Contains(conceptos, c => c.Codigo == 400 && c.ConceptoCRA == null);
        }

        [Fact]
        public void AMonthsPayslipIsCalculatedAsTheResultsScreenCalculatesIt()
        {
            Nomina nomina = CalcularDiciembreDeSelina();
            Func<int, decimal> devengo = codigo => nomina.ConceptosSalariales.Where(c => c.Codigo == codigo.ToString()).Sum(c => c.Devengo);
            Func<int, decimal> deduccion = codigo => nomina.ConceptosSalariales.Where(c => c.Codigo == codigo.ToString()).Sum(c => c.Deduccion);

            // Every figure rounded as the payslip rounds, halves away from zero (Redondear).
            // Gross: the sample worker's salary base (2) and seniority (3).
            decimal bruto = devengo(2) + devengo(3);
            Assert.True(devengo(2) > 0 && devengo(3) > 0);
            Assert.Equal(bruto, nomina.TotalDevengos);

            // Contribution base: the gross and the monthly share of the agreement's two extra pays
            // (each a twelfth of its amount), kept within the 2026 limits of Selina's tariff group 2 (the seed
            // draws her salary at random, 900 to 2,000, so the group's minimum base can apply).
            decimal prorrata = nomina.DatosCalculoNomina.ImportesPagaExtra.Sum(p => (p.ImporteTotal / 12).Redondear());
            Assert.Equal(2, nomina.DatosCalculoNomina.ImportesPagaExtra.Count);
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            LimiteGrupoTarifa grupo = CalculoNominaFactory.ObtenerGrupoTarifaPorRegimenYFecha(repositoryFactory,
                repositoryFactory.GetAll<Regimen>().Single(r => r.CodigoSeguridadSocial == "0111"), nomina.FechaInicio).ObtenerLimiteDelGrupo(2);
            decimal baseCotizacion = Math.Max(grupo.MinimoMes.Value, Math.Min(bruto + prorrata, 5101.20m));
            Assert.Equal(baseCotizacion, nomina.BCC);
            Assert.Equal((baseCotizacion * 4.70m / 100).Redondear(), deduccion(400));  // common contingencies
            // Unemployment and vocational training on the professional-contingencies base (BCP), which keeps the
            // general minimum and not the group's.
            Assert.Equal((nomina.BCP * 1.55m / 100).Redondear(), deduccion(401));  // unemployment, open-ended contract
            Assert.Equal((nomina.BCP * 0.10m / 100).Redondear(), deduccion(402));  // vocational training
            Assert.Equal((baseCotizacion * 0.15m / 100).Redondear(), deduccion(430));  // MEI
            // Solidarity contribution on the pay above the maximum base: up to 10% of it at 0.19,
            // from 10% to 50% at 0.21, beyond at 0.24 (the worker's shares).
            decimal exceso = Math.Max(0, bruto + prorrata - baseCotizacion);
            decimal tramo1 = Math.Min(exceso, 510.12m), tramo2 = Math.Min(exceso - tramo1, 2040.48m), tramo3 = exceso - tramo1 - tramo2;
            Assert.Equal((tramo1 * 0.19m / 100).Redondear(), deduccion(432));
            Assert.Equal((tramo2 * 0.21m / 100).Redondear(), deduccion(433));
            Assert.Equal((tramo3 * 0.24m / 100).Redondear(), deduccion(434));
            // The employer's AT/EP premium: the sample centre's CNAE 2025 line (6210), IT 0.65 and IMS 0.35.
            Assert.Equal((nomina.BCP * 0.65m / 100).Redondear(), nomina.GetAportacion(nomina.AportacionesEmpresa, ConceptosNominaEnum.AportacionITEmpresa));
            Assert.Equal((nomina.BCP * 0.35m / 100).Redondear(), nomina.GetAportacion(nomina.AportacionesEmpresa, ConceptosNominaEnum.AportacionIMSEmpresa));
            // IRPF: the sample worker's withholding rate, 18%, on the gross.
            Assert.Equal((bruto * 18m / 100).Redondear(), deduccion(420));
            Assert.Equal(bruto - nomina.TotalDeducciones, nomina.LiquidoPercibir);
        }

        [Fact]
        public void DecembersPayslipCarriesTheAgreementsChristmasPay()
        {
            Nomina nomina = CalcularDiciembreDeSelina();
            decimal salarioBase = nomina.Trabajador.UltimaFicha().DatosConceptosSalariales.ConceptosSalarialesTrabajador
                .Single(c => c.ConceptoSalarialMaestro.Codigo == 2).Importe;

            // The sample agreement's Christmas pay (132, paid in its period): 30 days of the salary
            // base (key F, the month's amount, a thirtieth of it a day), accrued in full (hired in
            // 2024): one month's salary base; the summer pay (131) is paid in June only.
            ReciboPagaExtra navidad = Assert.Single(nomina.RecibosPagaExtra);
            Assert.Equal("132", navidad.CodigoPagaExtra);
            decimal importe = (salarioBase / 30 * 30).Redondear();
            Assert.Equal(importe, navidad.TotalDevengos);
            Assert.Equal(importe, navidad.ConceptosSalariales.Single(c => c.Codigo == "132").Devengo);
            // Its own IRPF line (422) at the worker's 18%.
            Assert.Equal((importe * 18m / 100).Redondear(), navidad.ConceptosSalariales.Single(c => c.Codigo == "422").Deduccion);
            Assert.Equal(importe - (importe * 18m / 100).Redondear(), navidad.LiquidoPercibir);
        }

        [Fact]
        public void ThePayslipsSegmentsAccrueFromTheFirstDayOfTheMonth()
        {
            Nomina nomina = CalcularDiciembreDeSelina();

            // Selina was hired in 2024, so December's accrual runs from 1 December (start of day)
            // to 31 December, not from the start of the 31st.
            Assert.NotEmpty(nomina.Tramos);
            Assert.All(nomina.Tramos, t => Assert.Equal(new DateTime(2026, 12, 1), t.InicioPeriodoDevengo));
        }

        [Fact]
        public void RepeatingAMonthWithoutItsExtraPayKeepsTheReceipt()
        {
            ReciboPagaExtra calculado = Assert.Single(CalcularDiciembreDeSelina().RecibosPagaExtra);

            ReciboPagaExtra conservado = Assert.Single(CalcularDiciembreDeSelina(repetirCalculoPagaExtra: false).RecibosPagaExtra);

            Assert.Equal(new[] { calculado.TotalDevengos, calculado.TotalDeducciones }, new[] { conservado.TotalDevengos, conservado.TotalDeducciones });
        }

        [Fact]
        public void RepeatingAMonthsCalculationReplacesItsPayslip()
        {
            Nomina primera = CalcularDiciembreDeSelina();
            Nomina segunda = CalcularDiciembreDeSelina();

            // The payslips of the record (its worker's), read by the record's id.
            int ficha = segunda.Ficha.Id;
            DateTime inicio = segunda.FechaInicio;
            Assert.Single(ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Nomina>()
                .Where(n => n.Ficha.Id == ficha && n.FechaInicio == inicio).ToList());
            Assert.NotEqual(primera.Id, segunda.Id);
        }


        [Fact]
        public void ThePayslipReceiptsScreenZipsTheMonthsReceiptsWithTheirLines()
        {
            // As the payslip receipts screen (GeneracionRecibosSalarialesViewModel) with its two
            // first checks, payslip and extra pay: the companies and the workers of the month, each
            // kind of receipt in one call, one PDF each and the index line, all in one zip.
            Nomina nomina = CalcularDiciembreDeSelina();
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            var inicio = new DateTime(2026, 12, 1);
            var fin = new DateTime(2026, 12, 31, 23, 59, 59);
            IList<EmpresaLaboralListadoDto> empresas = listados.GetEmpresasCentros();
            CentroListadoDto centro = empresas.Single(e => e.Id == nomina.EmpresaLaboral.Id).Centros.Single(c => c.Id == nomina.IdCentro);
            var trabajadores = listados.GetTrabajadores(new List<CentroListadoDto> { centro }, inicio, fin).Where(t => t.Id == nomina.Trabajador.Id).ToList();
            ReciboPagaExtra navidad = Assert.Single(nomina.RecibosPagaExtra);
            Assert.False(navidad.ReciboSeparado);

            var ficheros = new List<string>();
            string indice = string.Empty;
            foreach (var calculo in new[] { TipoCalculoIncluido2Enum.TipoCalculoIncluido2Enum_Nomina, TipoCalculoIncluido2Enum.TipoCalculoIncluido2Enum_PagaExtra })
            {
                NominaDto recibo = Assert.Single(listados.GetReciboNominaDtoFromSueldos(trabajadores, inicio, fin, calculo, TipoSecuencia2Enum.TipoSecuencia2Enum_CodigoTrabajador,
                    0, 1, false, TipoImpresionAtrasosEnum.MostrarSumadoAlFinalSeparado, null, string.Empty, TipoImpresionBonusEnum.MostrarSumadoAlFinalSeparado, null));
                // The payslip prints the Christmas pay in it (not a separate receipt); the extra-pay
                // receipt holds its own lines.
                var lineas = calculo == TipoCalculoIncluido2Enum.TipoCalculoIncluido2Enum_Nomina
                    ? nomina.ConceptosSalariales.Concat(navidad.ConceptosSalariales).ToList() : navidad.ConceptosSalariales;
                Assert.Equal(lineas.Where(c => c.Devengo != 0 || c.Deduccion != 0).OrderBy(c => c.Codigo).Select(c => c.Codigo + ":" + c.Devengo + ":" + c.Deduccion),
                    recibo.ConceptosSalariales.OrderBy(c => c.Codigo).Select(c => c.Codigo + ":" + c.Devengo + ":" + c.Deduccion));
                Assert.Equal(lineas.Sum(c => c.Devengo - c.Deduccion), recibo.LiquidoPercibirTotal);

                // The file and index line are named from the receipt's worker, record and centre,
                // and the layout and culture are looked up by its codes, as the screen does.
                string tipo = calculo == TipoCalculoIncluido2Enum.TipoCalculoIncluido2Enum_Nomina ? "Nomina" : "Paga";
                string nombre = (recibo.IdTrabajador + "_" + recibo.NumeroFicha + "-" + recibo.NifNieTrabajador + "-" + recibo.FechaInicio.ToString("MMyyyy") + "_" + tipo + recibo.Id + ".pdf").ToUpper();
                Assert.Equal((nomina.Trabajador.Id + "_" + nomina.Ficha.Numero + "-" + nomina.Trabajador.NifCif + "-122026_" + tipo + recibo.Id + ".PDF").ToUpper(), nombre);
                indice += string.Format("FILENAME={0};IDCOMPANY={1};NAME={2};SURNAME={3};", nombre, listados.GetCodigoHR(recibo.CodigoEmpresa, recibo.CodigoCentroTrabajo).Safe().PadLeft(6, '0'),
                    recibo.NombreTrabajador, recibo.Apellido + (!string.IsNullOrEmpty(recibo.SegundoApellido) ? " " + recibo.SegundoApellido : string.Empty)).ToUpper() + Environment.NewLine;
                Assert.EndsWith(";NAME=SELINA;SURNAME=KYLE;" + Environment.NewLine, indice);
                var host = new ReportBase();
                host.CreateDocument();
                string cultura = ResourceProviderFactory.GetCultureCodeReport(empresas.First(e => e.CodigoEmpresa == recibo.CodigoEmpresa).Idioma,
                    empresas.First(e => e.CodigoEmpresa == recibo.CodigoEmpresa).Centros.First(c => c.CodigoCentro == recibo.CodigoCentroTrabajo).Idioma,
                    trabajadores.First(t => t.CodigoTrabajador == recibo.CodigoTrabajador).Idioma);
                Assert.Equal(TipoReciboNominaEnum.ReciboEstandar, recibo.TipoReciboNomina);
                // The printed receipt's company, centre, worker and period fields.
                Assert.Equal(new[] { nomina.EmpresaLaboral.Empresa.Nombre, nomina.EmpresaLaboral.Empresa.NifCif, centro.NombreCentro, nomina.Trabajador.NAF, "01/12/2026 - 31/12/2026" },
                    new[] { recibo.NombreEmpresa, recibo.NifCifEmpresa, recibo.NombreCentroTrabajo, recibo.NumeroAfiliacionSeguridadSocial, recibo.PeriodoLiquidacion });
                Assert.Equal(nomina.Ficha.Id, recibo.IdFicha);
                ReportBase report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNomina", new ParameterOverride("cultureCode", cultura.Safe()));
                report.DataSource = new List<NominaDto> { recibo };
                report.CreateDocument();
                host.Pages.AddRange(report.Pages);
                Assert.Single(host.Pages);
                string ruta = Path.Combine(Path.GetTempPath(), nombre);
                host.ExportToPdf(ruta);
                ficheros.Add(ruta);
            }
            string rutaIndice = Path.Combine(Path.GetTempPath(), "attribute_file.znf");
            FileHelper.WriteAllLines(rutaIndice, indice);
            ficheros.Add(rutaIndice);
            string zip = Path.Combine(Path.GetTempPath(), "20261231_Nominas.zip");
            FileHelper.Compress(zip, ficheros);

            Assert.True(new FileInfo(zip).Length > 0);
            Assert.Equal(2, File.ReadAllLines(rutaIndice).Count(l => l.StartsWith("FILENAME=")));
        }

        /// <summary>
        /// The sample worker's December 2026, as the results screen calculates it (repeating a
        /// calculation already made).
        /// </summary>
        private static Nomina CalcularDiciembreDeSelina(bool repetirCalculoPagaExtra = true)
        {
            StartFixture.SignIn();
            StartFixture.ChooseCompany(ContainerBootstrapper.Resolve<IEmpresaService>().GetAllEmpresas().First().Id);
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Trabajador selina = repositoryFactory.GetAll<Trabajador>().First(t => t.Nombre == "Selina");
            var inicio = new DateTime(2026, 12, 1);
            var fin = new DateTime(2026, 12, 31, 23, 59, 59);
            var trabajadores = new List<BaseDto> { new TrabajadorListadoDto { Id = selina.Id } };

            // 2026 lies beyond the automatic IRPF rules (2014-2021): the screen runs with "no automatic IRPF", the record's rate.
            IList<CalculoNominaDto> calculos = ContainerBootstrapper.Resolve<INominasService>().CalcularNominas(
                trabajadores, inicio, fin, true, repetirCalculoPagaExtra, mantenerPorcentajeIrpf: false).ToList();

            Assert.True(calculos.All(c => !c.HasError), string.Join(" | ", calculos.Select(c => c.MensajeError)));
            return ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Nomina>().Where(n => n.Trabajador.Id == selina.Id && n.FechaInicio == inicio).OrderByDescending(n => n.Id).First();
        }
    }
}
