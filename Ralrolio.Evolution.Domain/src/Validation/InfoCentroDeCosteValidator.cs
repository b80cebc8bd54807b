/*
 * Requires an InfoCentroDeCoste to carry a non-null CentroDeCoste and a non-null Coste before
 * validation succeeds.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation
{
    public class InfoCentroDeCosteValidator : InternalAbstractValidator<InfoCentroDeCoste>
    {
        public InfoCentroDeCosteValidator()
        {
            RuleFor(x => x.CentroDeCoste).NotNull();
            RuleFor(x => x.Coste).NotNull();
        }
    }
}
