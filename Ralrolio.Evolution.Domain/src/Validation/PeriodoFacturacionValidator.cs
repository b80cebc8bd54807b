/*
 * Requires a PeriodoFacturacion to have a non-null Codigo and Descripcion. Empty strings are not
 * rejected by these rules.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation
{
    public class PeriodoFacturacionValidator : InternalAbstractValidator<PeriodoFacturacion>
    {
        public PeriodoFacturacionValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
