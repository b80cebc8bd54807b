using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos
{
    /// <summary>
    /// A estado articulo needs its code and description, as the other catalogue validators do.
    /// </summary>
    public class EstadoArticuloValidator : InternalAbstractValidator<EstadoArticulo>
    {
        public EstadoArticuloValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
