using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;


namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    /// <summary>
    /// Clase de validación para los conceptos salariales para las pagas de garantías
    /// </summary>
    public class ConceptoPagasGarantiasValidation : InternalAbstractValidator<ConceptoPagasGarantias>
    {

        #region Constructor

        public ConceptoPagasGarantiasValidation()
        {
            // An empty salary concept fails here, and a present one must also pass the salary
            // concept master rules.
            RuleFor(x => x.ConceptoSalarial).NotEmpty().SetValidator(new ConceptoSalarialValidation());
        }

        #endregion

    }
}
