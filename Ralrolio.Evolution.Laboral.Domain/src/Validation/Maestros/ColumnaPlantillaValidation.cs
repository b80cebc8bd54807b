/*
 * Validates a template column: NombreColumna must not be empty, which for a string also rejects
 * whitespace-only text, and Orden must not be null.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class ColumnaPlantillaValidation : InternalAbstractValidator<ColumnaPlantilla>
    {
        public ColumnaPlantillaValidation()
        {
            RuleFor(x => x.NombreColumna).NotEmpty();
            RuleFor(x => x.Orden).NotNull();
        }
    }
}
