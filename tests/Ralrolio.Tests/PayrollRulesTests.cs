using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.CalculosIndemnizacion;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Xunit;

namespace Ralrolio.Tests
{
    public class PayrollRulesTests
    {
        private static CalculoIndemnizacionPorDiasTrabajados Severance(int maximoMeses, DiasPorAnyo dias = DiasPorAnyo.DespidoImprocedenteFomentoEmpleo, int desde = 2015)
        {
            DatosContrato contrato = TrabajadorFactory.CreateDatosContrato();
            contrato.FechaAlta = contrato.FechaAntiguedad = new DateTime(desde, 1, 1);
            contrato.FechaBaja = new DateTime(2019, 12, 31);
            contrato.DatosBaja.SelDiasPorAnyo = dias;
            contrato.DatosBaja.ImporteMaximoIndemnizacion = maximoMeses;
            var calculo = new CalculoIndemnizacionPorDiasTrabajados(contrato);
            calculo.Calcular(36500m);
            return calculo;
        }

        [Fact]
        public void UnfairDismissalPays33DaysOfSalaryPerYearWorked()
        {
            var importes = Severance(24).Importes.ToList();

            Assert.Equal(165m, importes.Sum(i => i.Dias));
            Assert.Equal(16500m, importes.Sum(i => i.ImporteTotal));
        }

        [Fact]
        public void SeveranceStopsAtTheAgreedMaximumOfMonths()
        {
            Assert.Equal(6000m, Severance(2).Importes.Sum(i => i.ImporteTotal));
        }
    

        [Fact]
        public void UnfairDismissalOfAnOlderContractPays45DaysPerYearBeforeThe2012Reform()
        {
            var importes = Severance(42, DiasPorAnyo.DespidoImprocedente, 2010).Importes.ToList();

            Assert.Equal(new[] { 45, 33 }, importes.Select(i => i.NumDiasXAnyo));
            Assert.Equal(2 * 45 + 7 * 33, importes.Sum(i => i.Anyos * i.NumDiasXAnyo));
        }
    }
}
