using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Xunit;

namespace Ralrolio.Tests
{
    [Collection("Start")]
    public class BonusTests
    {
        private static readonly DateTime Diciembre = new DateTime(2026, 12, 1);
        private static readonly DateTime FinDeDiciembre = new DateTime(2026, 12, 31, 23, 59, 59);

        [Fact]
        public void ABonusIsCalculatedOverTheWorkersPayslipsAndListed()
        {
            TrabajadorListadoDto selina = SelinaConSusNominas();
            var service = ContainerBootstrapper.Resolve<IBonusService>();
            Assert.Equal("BonusService", service.GetType().Name);
            int numero = new Random().Next(100, 100000);

            // The bonus as its service prepares it: paid in December, spread over December.
            BonusDto bonus = Assert.Single(service.GetBonus(new List<TrabajadorListadoDto> { selina }, Diciembre, numero, Diciembre, FinDeDiciembre,
                Diciembre, ModoGeneracionBonus.BonusProrrateado, MotivoAtrasoEnum.AtrasosConvenio, null));
            bonus.Importe = 1000m;
            service.CalcularBonus(bonus);

            // One arrear for the payslip: the bonus line, all of it contributing (the sample worker's
            // December base, at most 2,000 a month plus seniority and the extra pays' share, stays under
            // the 5,101.20 maximum with it; common contingencies 4.70% = 47) and the IRPF withheld at her rate (18%).
            AtrasoDto atraso = Assert.Single(bonus.Atrasos);
            Assert.Equal(1000m, atraso.BrutoCotizableAtraso);
            Assert.Contains(atraso.Calculo.ConceptosSalariales, c => c.Codigo == ((int)ConceptosNominaEnum.Bonus).ToString() && c.Devengo == 1000m);
            Assert.Equal(new[] { 1000m, 1000m, 47m }, new[] { atraso.BCCAlta, atraso.BCPAlta, atraso.DtoCC });
            Assert.Equal(180.00m, atraso.DtoIRPFDinerario);
            BonusDto guardado = service.SaveOrUpdate(bonus);

            // The listing screen's call: the workers ticked and the accrual months.
            IList<BonusListadoDto> listado = service.GetBonusListado(new List<TrabajadorListadoDto> { selina }, Diciembre, FinDeDiciembre);
            BonusListadoDto fila = Assert.Single(listado);
            Assert.Contains(fila.Atrasos, a => a.NumeroBonus == numero);
            Assert.All(fila.Atrasos.Where(a => a.NumeroBonus == numero), a => Assert.Equal(1000m, a.Atraso.BrutoCotizableAtraso));

            // The listing of given bonuses (by their ids) holds the same row.
            Assert.Contains(Assert.Single(service.GetBonusListado(new List<int> { guardado.Id })).Atrasos, x => x.NumeroBonus == numero);

            // Deleted as the worker's screen deletes a period's bonuses: the listing has it no more.
            service.Delete(guardado.Id);
            Assert.Empty(service.GetBonusListado(new List<TrabajadorListadoDto> { selina }, Diciembre, FinDeDiciembre));
        }

        [Fact]
        public void ComplementaryBasesAreGeneratedForTheWorkersPayslipsAndSaved()
        {
            TrabajadorListadoDto selina = SelinaConSusNominas();
            var service = ContainerBootstrapper.Resolve<IDatosLiquidacionService>();
            Assert.Equal("DatosLiquidacionService", service.GetType().Name);
            foreach (DatosLiquidacionDto guardado in service.GetDatosLiquidaciones(new List<TrabajadorListadoDto> { selina }, Diciembre, FinDeDiciembre, Diciembre).Where(d => !d.IsNew).ToList())
                service.Delete(guardado.Id);

            // The screen's refresh: one liquidation a payslip of the distribution months, no bases yet.
            DatosLiquidacionDto datos = Assert.Single(service.GetDatosLiquidaciones(new List<TrabajadorListadoDto> { selina }, Diciembre, FinDeDiciembre, Diciembre));
            Assert.True(datos.IsNew);
            LiquidacionDto liquidacion = Assert.Single(datos.Liquidaciones);
            Assert.Equal(Diciembre, liquidacion.FechaInicio);

            // A base entered in the grid: the professional base takes it too, and the row is calculated
            // with the payslip's rates (4.70% common; 1.55% unemployment and 0.10% training).
            liquidacion.BCCAlta = 200m;
            liquidacion.BCPAlta = 200m;
            service.CalcularLiquidacion(liquidacion);
            Assert.Equal(9.40m, liquidacion.DtoCC);
            Assert.Equal(3.30m, liquidacion.DtoCP);
            Assert.True(liquidacion.CosteEmpresaSegSocial > 0);

            service.SaveOrUpdate(datos);
            DatosLiquidacionDto guardados = Assert.Single(service.GetDatosLiquidaciones(new List<TrabajadorListadoDto> { selina }, Diciembre, FinDeDiciembre, Diciembre));
            Assert.False(guardados.IsNew);
            LiquidacionDto guardada = Assert.Single(guardados.Liquidaciones);
            Assert.Equal(new[] { 200m, 200m, 9.40m, 3.30m }, new[] { guardada.BCCAlta, guardada.BCPAlta, guardada.DtoCC, guardada.DtoCP });

            // A saved row changed: the screen removes it and saves again, which writes it anew.
            guardada.BCCAlta = 300m;
            service.EliminarLiquidaciones(guardados, guardada);
            service.SaveOrUpdate(guardados);
            LiquidacionDto cambiada = Assert.Single(Assert.Single(service.GetDatosLiquidaciones(new List<TrabajadorListadoDto> { selina }, Diciembre, FinDeDiciembre, Diciembre)).Liquidaciones);
            Assert.Equal(300m, cambiada.BCCAlta);
            Assert.Equal(14.10m, cambiada.DtoCC);
        }

        /// <summary>
        /// The sample company EJ1 chosen, and Selina (as the listing screens list her) with her
        /// December payslip calculated as the results screen calculates them.
        /// </summary>
        internal static TrabajadorListadoDto SelinaConSusNominas()
        {
            StartFixture.SignIn();
            var empresas = ContainerBootstrapper.Resolve<IListadoService>().GetEmpresasCentros();
            var ej1 = empresas.First(e => e.CodigoEmpresa == "EJ1");
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Trabajador trabajador = repositoryFactory.GetAll<Trabajador>().First(t => t.Nombre == "Selina");
            StartFixture.ChooseCompany(trabajador.Empresa.Id);

            var trabajadores = new List<BaseDto> { new TrabajadorListadoDto { Id = trabajador.Id } };
            // 2026 lies beyond the automatic IRPF rules (2014-2021): the screen runs with "no automatic IRPF", the record's rate.
            var calculos = ContainerBootstrapper.Resolve<INominasService>().CalcularNominas(trabajadores, Diciembre, FinDeDiciembre, true, true, mantenerPorcentajeIrpf: false).ToList();
            Assert.True(calculos.All(c => !c.HasError), string.Join(" | ", calculos.Select(c => c.MensajeError)));

            TrabajadorListadoDto selina = ContainerBootstrapper.Resolve<IListadoService>().GetTrabajadores(ej1.Centros.ToList(), Diciembre, false).First(t => t.Id == trabajador.Id);
            selina.IsSelected = true;
            return selina;
        }
    }
}
