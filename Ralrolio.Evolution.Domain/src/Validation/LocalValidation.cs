/*
 * Requires a Local to carry a non-null ReferenciaCatastral and CodigoPostal. Empty strings are not
 * rejected by these rules.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation
{
    public class LocalValidation : InternalAbstractValidator<Local>
    {
        public LocalValidation()
        {
            RuleFor(x => x.ReferenciaCatastral).NotNull();
            RuleFor(x => x.CodigoPostal).NotNull();
        }
    }
}
