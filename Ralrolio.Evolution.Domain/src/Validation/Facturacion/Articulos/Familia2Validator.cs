using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos
{
    /// <summary>
    /// A familia2 needs its code and description, as the other catalogue validators do.
    /// </summary>
    public class Familia2Validator : InternalAbstractValidator<Familia2>
    {
        public Familia2Validator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
