using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    /// <summary>
    /// Clase de validación para el maestro de situaciones de aplicación
    /// </summary>
    public class SituacionAplicacionValidation : InternalAbstractValidator<SituacionAplicacion>
    {
        /// <summary>
        /// Code and description may be empty strings, because NotNull only rejects null.
        /// </summary>
        public SituacionAplicacionValidation()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
