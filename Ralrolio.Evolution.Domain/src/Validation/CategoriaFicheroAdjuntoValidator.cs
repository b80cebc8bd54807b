using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Domain.Validation
{
    /// <summary>
    /// A category of attached files needs its code and description, as the other catalogue
    /// validators do.
    /// </summary>
    public class CategoriaFicheroAdjuntoValidator : InternalAbstractValidator<CategoriaFicheroAdjunto>
    {
        public CategoriaFicheroAdjuntoValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
