/*
 * Declares FluentValidation rules for Tarifa that require a non-null Codigo and Descripcion.
 * NotNull rejects only null, so empty strings pass.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation.Facturacion.Ventas
{
    public class TarifaValidator : InternalAbstractValidator<Tarifa>
    {
        public TarifaValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
