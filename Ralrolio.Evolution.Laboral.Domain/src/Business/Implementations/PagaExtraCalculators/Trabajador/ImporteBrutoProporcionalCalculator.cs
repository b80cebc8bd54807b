/*
 * Spreads a fixed gross extra-pay amount over the pay days the payroll derives for the linked
 * centre pay. It returns the full amount together with its per-day share.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators.Trabajador
{
    using Factories.Trabajadores;
    using Calculos;
    using Entities.Trabajadores.PagasExtra;
    using Business.Interfaces;

    internal class ImporteBrutoProporcionalCalculator : IImportePagaExtraTrabajadorCalculator
    {
        private PagaExtraTrabajador pagaExtra;
        internal ImporteBrutoProporcionalCalculator(PagaExtraTrabajador pagaExtra)
        {
            this.pagaExtra = pagaExtra;
        }

        public ImportePagaExtraTrabajador CalcularImporte(CalculoNominaBase calculoNomina)
        {
            decimal diasDePaga = calculoNomina.ObtenerDiasPagaSegunLaTarifa(this.pagaExtra.PagaExtraCentro);
            decimal pagaPorDia = 0;

            // Zero or negative days leave the daily share at zero instead of dividing. For
            // example, 1800 over 180 days gives 10 a day.
            if (diasDePaga > 0)
            {
                pagaPorDia = this.pagaExtra.ImporteFijo.Value / diasDePaga;
            }

            return TrabajadorFactory.CreaImportePagaExtraTrabajadorProporcional(this.pagaExtra.ImporteFijo.Value, pagaPorDia);
        }
    }
}
