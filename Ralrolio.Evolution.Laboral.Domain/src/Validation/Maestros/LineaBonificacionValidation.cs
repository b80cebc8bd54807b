/*
 * Validates a bonus line: Codigo is required, and Coeficiente, Importe, Porcentaje and Meses must
 * each be zero or positive.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class LineaBonificacionValidation : InternalAbstractValidator<BonificacionLinea>
    {
        public LineaBonificacionValidation()
        {
            RuleFor(x => x.Codigo).NotNull();
            // Zero passes each of these bounds; only negative values such as -1 are rejected.
            RuleFor(x => x.Coeficiente).GreaterThanOrEqualTo(0);
            RuleFor(x => x.Importe).GreaterThanOrEqualTo(0);
            RuleFor(x => x.Porcentaje).GreaterThanOrEqualTo(0);
            RuleFor(x => x.Meses).GreaterThanOrEqualTo(0);
        }
    }
}
