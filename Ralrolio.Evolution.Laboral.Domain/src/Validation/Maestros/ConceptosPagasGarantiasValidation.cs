/*
 * Validates a ConceptosPagasGarantias group: Codigo must be set and positive, and each entry of
 * Conceptos goes through ConceptoPagasGarantiasValidation, which in turn needs a non-empty
 * ConceptoSalarial and checks it with ConceptoSalarialValidation.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;


namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    /// <summary>
    /// Clase de validación para las pagas de garantías
    /// </summary>
    public class ConceptosPagasGarantiasValidation : InternalAbstractValidator<ConceptosPagasGarantias>
    {

        #region Constructor

        public ConceptosPagasGarantiasValidation()
        {
            RuleFor(x => x.Codigo).NotEmpty().GreaterThan(0);
            RuleForEach(x => x.Conceptos).SetValidator(new ConceptoPagasGarantiasValidation());
        }

        #endregion

    }
}
