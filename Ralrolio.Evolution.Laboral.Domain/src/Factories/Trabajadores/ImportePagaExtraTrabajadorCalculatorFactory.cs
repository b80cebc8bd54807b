/*
 * Picks the paga extra amount calculator that matches a PagaExtraTrabajador's calculation key and
 * passes the paga to the chosen calculator's constructor. A missing key and a key with no mapping
 * both fail with translated messages instead of returning null.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators.Trabajador;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores
{
    internal class ImportePagaExtraTrabajadorCalculatorFactory
    {
        internal static IImportePagaExtraTrabajadorCalculator ObtenerCalculador(PagaExtraTrabajador pagaExtra, CalculoNominaBase calculo = null)
        {
            // A null key is rejected before the switch because reading Value on it would fail; the
            // message is built from the translated label with the paga's ToString text.
            if (pagaExtra.ClaveCalculo == null)
            {
                throw new InvalidOperationException(String.Format(ResourceProviderFactory.TranslateLabel("NoCalcularImporteFijoPagaExtraXSiNoAsignadaClaveCalculo"), pagaExtra.ToString()));
            }

            switch (pagaExtra.ClaveCalculo.Value)
            {
                // F and A share the same gross proportional calculator, while each other mapped
                // key gets its own class.
                case ClaveCalculo.F:
                case ClaveCalculo.A:
                    return new ImporteBrutoProporcionalCalculator(pagaExtra);

                case ClaveCalculo.K:
                    return new ImporteBrutoNoProporcionalCalculator(pagaExtra);

                case ClaveCalculo.D:
                    return new ImporteBrutoDiarioCalculator(pagaExtra);

                case ClaveCalculo.P:
                    return new ImporteBrutoSobrePorcentajeCalculator(pagaExtra);

                case ClaveCalculo.L:
                    return new ImporteLiquidoProporcionalCalculator(pagaExtra);

                case ClaveCalculo.V:
                    return new ImporteLiquidoNoProporcionalCalculator(pagaExtra);

                case ClaveCalculo.N:
                    return new ImporteBrutoProporcionalNiProrratearNiAbonarCalculator(pagaExtra);

                case ClaveCalculo.H:
                    return new ImporteBrutoHoraProporcionalCalculator(pagaExtra);

                case ClaveCalculo.O:
                    return new ImporteLiquidoHoraProporcionalCalculator(pagaExtra);

                // Any key outside F, A, K, D, P, L, V, N, H and O lands here, with the key value
                // inserted into the translated message.
                default:
                    throw new NotImplementedException(String.Format(ResourceProviderFactory.TranslateLabel("NoCalcularImporteFijoPagaExtraClaveX"), pagaExtra.ClaveCalculo.Value));
            }



        }
    }
}
