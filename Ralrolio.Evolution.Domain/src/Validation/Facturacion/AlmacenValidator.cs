using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Facturacion;

namespace Ralrolio.Evolution.Domain.Validation.Facturacion
{
    /// <summary>
    /// A warehouse needs its code and name, as the other catalogue validators do.
    /// </summary>
    public class AlmacenValidator : InternalAbstractValidator<Almacen>
    {
        public AlmacenValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Nombre).NotNull();
        }
    }
}
