/*
 * A GarantiaIT has no checks of its own; it is valid when each of its Lineas passes
 * LineaGarantiaItValidation.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Empresas
{
    public class GarantiaITValidation : InternalAbstractValidator<GarantiaIT>
    {
        public GarantiaITValidation()
        {
            RuleForEach(x => x.Lineas).SetValidator(new LineaGarantiaItValidation());
        }
    }
}
