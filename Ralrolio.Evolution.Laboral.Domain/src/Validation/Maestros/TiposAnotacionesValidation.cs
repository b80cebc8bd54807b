/*
 * Validates a TipoAnotacion: Codigo must be non-empty and 1 to 6 characters long, and Nombre may
 * be null or at most 150 characters.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    /// <summary>
    /// Clase de validación para los tipos de anotaciones
    /// </summary>
    public class TiposAnotacionesValidation : InternalAbstractValidator<TipoAnotacion>
    {
        public TiposAnotacionesValidation()
        {
            RuleFor(x => x.Codigo).Length(1, 6);
            RuleFor(x => x.Nombre).Length(0, 150);
            // Length(1, 6) lets null pass, so this rule is what rejects a missing Codigo.
            RuleFor(x => x.Codigo).NotEmpty();
        }
    }
}
