using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos
{
    /// <summary>
    /// A envase articulo needs its code and description, as the other catalogue validators do.
    /// </summary>
    public class EnvaseArticuloValidator : InternalAbstractValidator<EnvaseArticulo>
    {
        public EnvaseArticuloValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
