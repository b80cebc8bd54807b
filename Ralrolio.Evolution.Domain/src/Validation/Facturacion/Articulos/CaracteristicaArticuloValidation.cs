using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos
{
    /// <summary>
    /// A caracteristica articulo needs its name and description, as the other catalogue validators do.
    /// </summary>
    public class CaracteristicaArticuloValidation : InternalAbstractValidator<CaracteristicaArticulo>
    {
        public CaracteristicaArticuloValidation()
        {
            RuleFor(x => x.Nombre).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
