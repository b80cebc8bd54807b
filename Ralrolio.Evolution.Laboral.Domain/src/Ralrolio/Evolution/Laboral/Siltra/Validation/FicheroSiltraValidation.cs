/*
 * Sets a single FluentValidation rule for FicheroSiltra: its Autorizado property must not be null.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Siltra.Validation
{
    public class FicheroSiltraValidation : InternalAbstractValidator<FicheroSiltra>
    {
        public FicheroSiltraValidation()
        {
            base.RuleFor(x => x.Autorizado).NotNull();
        }
    }
}
