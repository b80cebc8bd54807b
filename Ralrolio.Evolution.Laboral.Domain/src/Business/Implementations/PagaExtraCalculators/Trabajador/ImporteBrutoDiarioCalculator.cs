/*
 * Turns a worker's fixed daily gross amount into an extra pay. It multiplies that amount by the
 * pay days the payroll derives from the linked centre pay, and hands the total and the daily
 * figure to the proportional factory.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators.Trabajador
{
    using Factories.Trabajadores;
    using Calculos;
    using Entities.Trabajadores.PagasExtra;
    using Business.Interfaces;
    using ResourceProviders = Core.Infraestructure.Utils.ResourceProviders;

    internal class ImporteBrutoDiarioCalculator : IImportePagaExtraTrabajadorCalculator
    {
        private PagaExtraTrabajador pagaExtra;
        internal ImporteBrutoDiarioCalculator(PagaExtraTrabajador pagaExtra)
        {
            this.pagaExtra = pagaExtra;
        }

        public ImportePagaExtraTrabajador CalcularImporte(CalculoNominaBase calculoNomina)
        {
            // The pay days cannot be obtained without a linked centre pay, so the call fails with
            // a translated message naming the pay.
            if (this.pagaExtra.PagaExtraCentro == null)
            {
                throw new System.InvalidOperationException(string.Format(
                    ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularImporteFijoPagaExtraXNoRelacionadaPagaCentro"),
                    this.pagaExtra.ToString()));
            }

            decimal diasDePaga = calculoNomina.ObtenerDiasPagaSegunLaTarifa(this.pagaExtra.PagaExtraCentro);
            // Example: 30 a day over 180 days gives a total of 5400, with 30 as the daily figure.
            return TrabajadorFactory.CreaImportePagaExtraTrabajadorProporcional(this.pagaExtra.ImporteFijo.Value * diasDePaga, this.pagaExtra.ImporteFijo.Value);
        }
    }
}
