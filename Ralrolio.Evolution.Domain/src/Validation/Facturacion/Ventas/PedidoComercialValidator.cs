/*
 * Declares FluentValidation rules for PedidoComercial that require a non-null Codigo and
 * Descripcion. NotNull accepts an empty string, so blank values still pass.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation.Facturacion.Ventas
{
    public class PedidoComercialValidator : InternalAbstractValidator<PedidoComercial>
    {
        public PedidoComercialValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
