/*
 * Validator for Anotacion whose constructor registers no rules of its own.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class AnotacionValidation : InternalAbstractValidator<Anotacion>
    {
        public AnotacionValidation()
        {

        }
    }
}
