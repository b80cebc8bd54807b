/*
 * Picks the embargo calculator that matches an embargo's calculation form and passes the embargo
 * to the chosen calculator's constructor. A null embargo and any form without a matching case both
 * raise InvalidOperationException, the latter with a translated message.
 */
using System;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.EmbargoCalculators;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores.Deudas
{
    internal class EmbargoCalculatorFactory
    {
        internal static IEmbargoCalculator ObtenerCalculador(Embargo embargo)
        {
            if (embargo == null)
            {
                // A null embargo raises InvalidOperationException rather than
                // ArgumentNullException, with the parameter name as its message.
                throw new InvalidOperationException("embargo");
            }

            switch (embargo.FormaCalculo)
            {
                case FormaCalculoEmbargoEnum.ImporteFijoMes:
                    return new ImporteFijoMesEmbargoCalculator(embargo);
                case FormaCalculoEmbargoEnum.AutomaticoMensual:
                    return new ImporteAutomaticoEmbargoMensualCalculator(embargo);
                case FormaCalculoEmbargoEnum.AutomaticoDiario:
                    return new ImporteAutomaticoEmbargoDiarioCalculator(embargo);
                case FormaCalculoEmbargoEnum.ImporteFijoDiario:
                    return new ImporteFijoDiarioEmbargoCalculator(embargo);
                case FormaCalculoEmbargoEnum.Porcentaje:
                    return new PorcentajeEmbargoCalculator(embargo);
            }

            // This is reached for any FormaCalculo value not listed above. The translated label is
            // used as a format string filled with the embargo's ToString text.
            throw new InvalidOperationException(String.Format(ResourceProviderFactory.TranslateLabel("NoCalculadorEmbargoX"), embargo.ToString()));
        }
    }
}
