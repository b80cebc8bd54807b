using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Asientos;

namespace Ralrolio.Evolution.Domain.Validation
{
    /// <summary>
    /// Code, description and owning company must all be set, as for ReferenciaApunteContable.
    /// </summary>
    public class ConceptoApunteContableValidator : InternalAbstractValidator<ConceptoApunteContable>
    {
        public ConceptoApunteContableValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
            RuleFor(x => x.Empresa).NotNull();
        }
    }
}
