/*
 * Validates a Bonificacion by requiring only that its Codigo is not null; no length or format is
 * checked.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class BonificacionValidation : InternalAbstractValidator<Bonificacion>
    {
        public BonificacionValidation()
        {
            RuleFor(x => x.Codigo).NotNull();
        }
    }
}
