/*
 * Picks the calculator that computes a worker bonus amount, based on string codes on the bonus
 * definition. A Tipo code of "TP" takes priority. Otherwise the PorcentajeImporte code decides
 * between three calculators. A missing PorcentajeImporte returns null, while an unknown code
 * throws.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators.ImportePorcentajeCalculator;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Nominas
{
    class ImportePorcentajeBonificacionCalculatorFactory
    {
        internal static IImportePorcentajeBonificacionCalculator ObtenerCalculador(IBonificacionTrabajadorCalculator calculator)
        {
            // "TP" is tested first, so PorcentajeImporte is ignored for that type. The string
            // comparison is exact and case-sensitive.
            if (calculator.Bonificacion.Bonificacion.Tipo.Codigo == "TP")
            {
                return new TarifaBonificacionCalculator(calculator);
            }
            else if (calculator.Bonificacion.Bonificacion.PorcentajeImporte != null)
            {
                if (calculator.Bonificacion.Bonificacion.PorcentajeImporte.Codigo == "FM")
                {
                    return new ValorFijoMensualBonificacionCalculator(calculator);
                }
                else if (calculator.Bonificacion.Bonificacion.PorcentajeImporte.Codigo == "FD")
                {
                    return new ValorFijoDiarioBonificacionCalculator(calculator);
                }
                else if (calculator.Bonificacion.Bonificacion.PorcentajeImporte.Codigo == "P")
                {
                    return new PorcentajeBonificacionCalculator(calculator);
                }
            }
            else
            {
                // The absence of PorcentajeImporte is treated as "no calculator" rather than as an
                // error.
                return null;
            }

            // This line is reached only when PorcentajeImporte exists with an unrecognized code.
            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoFormaCalcularImporteBonificacion"));
        }
    }
}
