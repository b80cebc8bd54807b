using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Xunit;

namespace Ralrolio.Tests
{
    [Collection("Start")]
    public class ArrearsTests
    {
        private static readonly DateTime Marzo = new DateTime(2026, 3, 1);

        [Fact]
        public void ARetroactiveSalaryRaiseGivesTheWorkersArrearsForTheCalculatedMonthAndTheyAreListed()
        {
            // The sample salary base has key F, an amount for the month: 3,000, with the sample seniority under the maximum base.
            Trabajador selina = CalcularMarzoDeSelina(3000m);
            var service = ContainerBootstrapper.Resolve<IDatosAtrasoService>();
            Assert.IsType<DatosAtrasoService>(service);
            SalarioBase(selina.Id, 3300m);

            DatosAtrasoDto datos = Assert.Single(AtrasosAutomaticos(selina));
            AtrasoDto atraso = Assert.Single(datos.Atrasos);
            Assert.Equal(Marzo, atraso.FechaInicio.Date);
            // 300 more for March, all of it contributing; the contribution base also takes the
            // month's share of the raise in the two extra pays of 30 days (300 x 2 / 12 = 50), paid with them.
            Assert.Equal(300m, atraso.BrutoCotizableAtraso);
            Assert.Equal(50m, atraso.ImporteProrrataAtraso);
            Assert.Equal(350m, atraso.BCCAlta);
            Assert.Equal(Math.Round(350m * 4.70m / 100, 2), atraso.DtoCC);
            // IRPF on the arrears at the rate of the worker's record (the sample worker's 18%).
            Assert.Equal(Math.Round(300m * 18m / 100, 2), atraso.DtoIRPFDinerario);

            // Saved from the screen, it is listed by the arrears listing and by the arrears list screen.
            DatosAtrasoDto guardado = service.SaveOrUpdate(datos);
            TrabajadorListadoDto trabajador = Trabajadores(Marzo).Single(t => t.Id == selina.Id);
            Assert.Contains(service.GetDatosAtrasoListado(new List<TrabajadorListadoDto> { trabajador }, Abril, Abril.AddMonths(1).AddDays(-1)),
                d => d.Id == guardado.Id && d.Trabajador.Id == selina.Id);
            Assert.Contains(((IBaseService<DatosAtrasoDto, DatosAtrasoListDto>)service).GetAll(), d => d.Id == guardado.Id && d.Revision == datos.Revision);

            // Deleting the worker's calculations of the period deletes the arrears.
            ContainerBootstrapper.Resolve<ITrabajadorService>().EliminarCalculos(new List<TrabajadorListadoDto> { trabajador }, Abril, Abril.AddMonths(1).AddDays(-1),
                false, false, false, true, datos.Revision, datos.Revision, false, false);
            Assert.DoesNotContain(ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<DatosAtraso>().ToList(), d => d.Id == guardado.Id);
        }

        [Fact]
        public void ArrearsOverAMonthAlreadyContributedAtTheMaximumBaseAddNoContributionBase()
        {
            Trabajador selina = CalcularMarzoDeSelina(6000m);
            SalarioBase(selina.Id, 6300m);

            AtrasoDto atraso = Assert.Single(Assert.Single(AtrasosAutomaticos(selina)).Atrasos);

            Assert.Equal(300m, atraso.BrutoCotizableAtraso);
            Assert.Equal(0m, atraso.BCCAlta);
            Assert.Equal(0m, atraso.DtoCC);
        }

        [Fact]
        public void AnAutomaticRevisionAlreadySavedIsShownAsSavedAndTheNextRevisionFollowsIt()
        {
            Trabajador selina = CalcularMarzoDeSelina(3000m);
            var service = ContainerBootstrapper.Resolve<IDatosAtrasoService>();
            SalarioBase(selina.Id, 3300m);
            DatosAtrasoDto guardado = service.SaveOrUpdate(Assert.Single(AtrasosAutomaticos(selina)));
            SalarioBase(selina.Id, 3600m);

            DatosAtrasoDto mostrado = Assert.Single(AtrasosAutomaticos(selina, guardado.Revision));

            Assert.Equal(guardado.Id, mostrado.Id);
            Assert.Equal(300m, Assert.Single(mostrado.Atrasos).BrutoCotizableAtraso);
            Assert.Equal(guardado.Revision + 1, service.GetNextRevision(new DatosAtrasoDto { Ejercicio = 2026, Trabajador = guardado.Trabajador }));
        }

        [Fact]
        public void AManualArrearsLineIsCalculatedOnTheMonthsPayslip()
        {
            Trabajador selina = CalcularMarzoDeSelina(3000m);
            var service = ContainerBootstrapper.Resolve<IDatosAtrasoService>();
            // As the arrears edit screen starts a new entry: the year's payslips up to the month before the devengo.
            DatosAtrasoDto datos = service.NewDto();
            datos.Ejercicio = 2026;
            datos.PeriodoDevengo = Abril;
            datos.Trabajador = new TrabajadorListDto { Id = selina.Id };
            datos.Revision = service.GetNextRevision(datos);
            AtrasoDto marzo = Assert.Single(service.GetAtrasosManuales(datos), a => a.FechaInicio.Date == Marzo);

            marzo.BrutoCotizableAtraso = 200m;
            AtrasoDto calculado = service.CalcularAtrasoManual(datos, marzo);

            Assert.Equal(200m, calculado.BCCAlta);
            Assert.Equal(Math.Round(200m * 4.70m / 100, 2), calculado.DtoCC);
            Assert.Contains(calculado.Calculo.ConceptosSalariales, c => c.Codigo == "31" && c.Devengo == 200m);
        }

        private static readonly DateTime Abril = new DateTime(2026, 4, 1);

        /// <summary>The automatic arrears screen's calculation: devengo in April, distributed over March, compared with the worker's record.</summary>
        private static IList<DatosAtrasoDto> AtrasosAutomaticos(Trabajador selina, int? revision = null)
        {
            var service = ContainerBootstrapper.Resolve<IDatosAtrasoService>();
            TrabajadorListadoDto trabajador = Trabajadores(Marzo).Single(t => t.Id == selina.Id);
            int numero = revision ?? service.GetNextRevision(new DatosAtrasoDto { Ejercicio = 2026, Trabajador = new TrabajadorListDto { Id = selina.Id } });
            return service.GetAtrasosAutomaticos(new List<TrabajadorListadoDto> { trabajador }, Abril, numero,
                Marzo, Marzo.AddMonths(1).AddDays(-1), Abril.AddMonths(1).AddDays(-1), MotivoAtrasoEnum.AtrasosConvenio,
                CriterioDeCalculoEnum.ComparacionDeCalculosConFichaDelTrabajador, new ObservableCollection<ConceptoSalarialDto>(), false, false, false,
                PorcentajeIRPFAtrasoEnum.PorcentajeIRPFEjercicioActual).ToList();
        }

        /// <summary>The sample worker's March 2026 with the given salary base, as the results screen calculates it keeping the record's IRPF rate.</summary>
        private static Trabajador CalcularMarzoDeSelina(decimal salarioBase)
        {
            StartFixture.SignIn();
            StartFixture.ChooseCompany(ContainerBootstrapper.Resolve<IEmpresaService>().GetAllEmpresas().First().Id);
            Trabajador selina = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Trabajador>().First(t => t.Nombre == "Selina");
            SalarioBase(selina.Id, salarioBase);
            var trabajadores = new List<BaseDto> { new TrabajadorListadoDto { Id = selina.Id } };
            IList<CalculoNominaDto> calculos = ContainerBootstrapper.Resolve<INominasService>().CalcularNominas(
                trabajadores, Marzo, Marzo.AddMonths(1).AddSeconds(-1), true, true, mantenerPorcentajeIrpf: true).ToList();
            Assert.True(calculos.All(c => !c.HasError), string.Join(" | ", calculos.Select(c => c.MensajeError)));
            return selina;
        }

        /// <summary>Sets the salary base (concept 2) on the worker's record, as a new agreement table would.</summary>
        private static void SalarioBase(int trabajadorId, decimal importe)
        {
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Trabajador trabajador = repositoryFactory.GetById<Trabajador>(trabajadorId);
            var concepto = trabajador.UltimaFicha().DatosConceptosSalariales.ConceptosSalarialesTrabajador.First(c => c.ConceptoSalarialMaestro.Codigo == 2);
            concepto.ImporteInformado = importe;
            repositoryFactory.SaveOrUpdate(trabajador);
        }

        /// <summary>The workers of every centre, as the arrears screen loads them.</summary>
        private static IList<TrabajadorListadoDto> Trabajadores(DateTime mes)
        {
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            var centros = listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList();
            return listado.GetTrabajadores(centros, mes, mes.AddMonths(1).AddDays(-1));
        }
    }
}
