using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos
{
    /// <summary>
    /// A clase articulo needs its code and description, as the other catalogue validators do.
    /// </summary>
    public class ClaseArticuloValidator : InternalAbstractValidator<ClaseArticulo>
    {
        public ClaseArticuloValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
