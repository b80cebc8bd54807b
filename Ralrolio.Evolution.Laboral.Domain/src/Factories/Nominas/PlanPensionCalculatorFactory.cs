/*
 * Checks that a worker's pension plan links to a company plan, and that the company plan links to
 * a master plan. Only then does it build a PlanPensionCalculator. Each missing link throws, and
 * the company and master plan errors use translated messages.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PlanPensionCalculators;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Nominas
{
    class PlanPensionCalculatorFactory
    {
        internal static IPlanPensionCalculator ObtenerCalculador(PlanPensionTrabajador planPension)
        {
            // The ArgumentNullException carries a descriptive text in place of the parameter's
            // name.
            if(planPension == null)
            {
                throw new ArgumentNullException("plan de pensíon");
            }

            if(planPension.PlanPensionEmpresa == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("PlanPendionNoDefinidoEmpresa"));
            }

            if(planPension.PlanPensionEmpresa == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("PlanPensionNoDefinidoPlanPensionEmpresa"));
            }

            // The master plan is reached through the company plan, so this check relies on the
            // company plan check above having passed.
            if(planPension.PlanPensionEmpresa.PlanPension == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("PlanPensionEmpresaNoDefinidoPlanPensionMaestro"));
            }

            // There is a single calculator type, built from the worker plan once the whole chain
            // is present.
            return new PlanPensionCalculator(planPension);
        }
    }
}
