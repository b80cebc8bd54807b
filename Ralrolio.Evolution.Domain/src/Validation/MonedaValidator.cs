/*
 * Requires a Moneda to have a non-null Codigo, Descripcion and Simbolo. NotNull rejects only null,
 * so empty strings pass.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation
{
    public class MonedaValidator : InternalAbstractValidator<Moneda>
    {
        public MonedaValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
            RuleFor(x => x.Simbolo).NotNull();
        }
    }
}
