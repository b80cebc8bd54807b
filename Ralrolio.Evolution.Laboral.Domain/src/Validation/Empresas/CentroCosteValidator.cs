/*
 * Only checks that a CentroCoste has a code; NotNull, unlike NotEmpty, still accepts an empty or
 * default code.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Empresas
{
    public class CentroCosteValidator : InternalAbstractValidator<CentroCoste>
    {
        public CentroCosteValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
        }
    }
}
