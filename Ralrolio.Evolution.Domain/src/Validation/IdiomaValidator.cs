using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation
{
    /// <summary>
    /// Validador de reglas de negocio del idioma
    /// </summary>
    public class IdiomaValidator : InternalAbstractValidator<Idioma>
    {
        /// <summary>
        /// Método constructor
        /// </summary>
        public IdiomaValidator()
        {
            // The language needs a code and name. Only null is rejected, so an empty string
            // passes.
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Nombre).NotNull();
        }
    }
}
