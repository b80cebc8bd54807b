/*
 * Grosses a fixed net amount up by IRPF, rounds it and spreads it over the payroll's pay days to
 * get a daily share. The total it returns is the unconverted ImporteFijo.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators.Trabajador
{
    using System;
    using Core.Infraestructure.Utils;
    using Calculos;
    using Factories.Trabajadores;
    using Entities.Nominas;
    using Entities.Trabajadores.PagasExtra;
    using Business.Interfaces;

    internal class ImporteLiquidoProporcionalCalculator : IImportePagaExtraTrabajadorCalculator
    {
        private PagaExtraTrabajador pagaExtra;
        internal ImporteLiquidoProporcionalCalculator(PagaExtraTrabajador pagaExtra)
        {
            this.pagaExtra = pagaExtra;
        }

        public ImportePagaExtraTrabajador CalcularImporte(CalculoNominaBase calculoNomina)
        {
            decimal diasDePaga = calculoNomina.ObtenerDiasPagaSegunLaTarifa(this.pagaExtra.PagaExtraCentro);
            string codigoConcepto = ReciboPagaExtra.GetCodigoConceptoDtoIRPF(this.pagaExtra.PagaExtraCentro.Codigo);
            // The percentage is divided by 100 here, so it is used as a fraction below.
            decimal porcentajeIRPF = calculoNomina.GetPorcentajeIRPF(Convert.ToInt32(codigoConcepto)) / 100;
            decimal importeLiquidoDiario = (this.pagaExtra.ImporteFijo.Value / (1 - porcentajeIRPF)).Redondear();
            decimal pagaPorDia = 0;

            // Example: 900 net at 10% IRPF gives 1000, which is about 5.56 a day over 180 days.
            // With zero days the daily share stays at zero.
            if (diasDePaga > 0)
            {
                pagaPorDia = importeLiquidoDiario / diasDePaga;
            }

            return TrabajadorFactory.CreaImportePagaExtraTrabajadorProporcional(this.pagaExtra.ImporteFijo.Value, pagaPorDia);
        }
    }
}
