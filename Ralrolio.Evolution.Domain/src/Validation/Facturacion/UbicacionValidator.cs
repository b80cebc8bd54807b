/*
 * Declares FluentValidation rules for Ubicacion that fail when Codigo or Descripcion is null; an
 * empty string still passes.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation.Facturacion
{
    public class UbicacionValidator : InternalAbstractValidator<Ubicacion>
    {
        public UbicacionValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
