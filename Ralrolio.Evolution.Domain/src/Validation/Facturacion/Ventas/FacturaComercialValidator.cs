/*
 * Declares FluentValidation rules for FacturaComercial. Codigo, Descripcion and Empresa must each
 * be non-null. NotNull rejects only null, so empty strings pass.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation.Facturacion.Ventas
{
    public class FacturaComercialValidator : InternalAbstractValidator<FacturaComercial>
    {
        public FacturaComercialValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
            RuleFor(x => x.Empresa).NotNull();
        }
    }
}
