/*
 * Checks a Formula record: its code must be within 1 to 999, and its description and expression
 * must not be empty.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class FormulaValidation : InternalAbstractValidator<Formula>
    {
        public FormulaValidation()
        {
            // The code range is 1 to 999, so 0 and 1000 both fail.
            RuleFor(x => x.Codigo).GreaterThan(0).LessThanOrEqualTo(999);
            // Each rule reports its own error, so a record with neither a description nor an
            // expression gets two errors.
            RuleFor(x => x.Descripcion).NotEmpty();
            RuleFor(x => x.Expresion).NotEmpty();
        }
    }
}
