/*
 * Grosses up a fixed net extra-pay amount into a non-proportional gross amount. With
 * month-by-month distribution only IRPF is taken into account. Otherwise the worker's
 * contingencies, unemployment, training and Fogasa percentages are added to IRPF before dividing.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators.Trabajador
{
    using System;
    using Entities.Empresas.Convenios;
    using Calculos;
    using Factories.Trabajadores;
    using Entities.Nominas;
    using Entities.Trabajadores.PagasExtra;
    using Business.Interfaces;

    internal class ImporteLiquidoNoProporcionalCalculator : IImportePagaExtraTrabajadorCalculator
    {
        private PagaExtraTrabajador pagaExtra;
        internal ImporteLiquidoNoProporcionalCalculator(PagaExtraTrabajador pagaExtra)
        {
            this.pagaExtra = pagaExtra;
        }

        public ImportePagaExtraTrabajador CalcularImporte(CalculoNominaBase calculoNomina)
        {
            decimal importeLiquido;
            importeLiquido = 0;

            string codigoConcepto = ReciboPagaExtra.GetCodigoConceptoDtoIRPF(this.pagaExtra.PagaExtraCentro.Codigo);
            decimal porcentajeIRPF = calculoNomina.GetPorcentajeIRPF(Convert.ToInt32(codigoConcepto));

            if (this.pagaExtra.DistribucionPagasExtraTrabajadorOrCentro == DistribucionPagasExtra.AbonarMesAMes)
            {
                importeLiquido =  this.pagaExtra.ImporteFijo.Value / (1 - porcentajeIRPF/100);
            }
            else
            {
                // Example: 1000 net with IRPF 15 and worker rates 4.7, 1.55, 0.1 and 0 gives 1000
                // / (1 − 0.2135) ≈ 1271.46.
                importeLiquido = this.pagaExtra.ImporteFijo.Value / (1 - (porcentajeIRPF + calculoNomina.PorcentajeContigenciasComunesTrabajador + calculoNomina.PorcentajeDesempleoTrabajador + calculoNomina.PorcentajeFormacionTrabajador + calculoNomina.PorcentajeFogasaTrabajador) / 100);
            }

            return TrabajadorFactory.CreaImportePagaExtraTrabajadorNoProporcional(importeLiquido);
        }
    }
}
