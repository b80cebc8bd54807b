/*
 * Checks a ClasificacionCNO record by range alone: Anyo must be 1 to 9999 and Mes 1 to 12, so Anyo
 * 0 or Mes 13 is rejected.
 */
using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class ClasificacionCNOValidation : InternalAbstractValidator<ClasificacionCNO>
    {
        public ClasificacionCNOValidation()
        {
            RuleFor(x => x.Anyo).GreaterThan(0).LessThanOrEqualTo(9999);
            RuleFor(x => x.Mes).GreaterThanOrEqualTo(1).LessThanOrEqualTo(12);
        }
    }
}
