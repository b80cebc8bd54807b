/*
 * Validates a ConceptoSalarial: Codigo must be 1 to 999 (0 and 1000 fail, as both bounds are
 * strict), and Descripcion and DescripcionReducida may be null or at most 25 characters.
 */
using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    /// <summary>
    /// Clase de validación para el maestro de concepto salarial
    /// </summary>
    public class ConceptoSalarialValidation : InternalAbstractValidator<ConceptoSalarial>
    {
        public ConceptoSalarialValidation()
        {
            RuleFor(x => x.Codigo).GreaterThan(0).LessThan(1000);
            RuleFor(x => x.Descripcion).Length(0, 25);
            RuleFor(x => x.DescripcionReducida).Length(0, 25);
        }
    }
}
