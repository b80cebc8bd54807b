using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Facturacion;

namespace Ralrolio.Evolution.Domain.Validation.Facturacion
{
    /// <summary>
    /// An article needs its code and description, as the other catalogue validators do.
    /// </summary>
    public class ArticuloValidation : InternalAbstractValidator<Articulo>
    {
        public ArticuloValidation()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
