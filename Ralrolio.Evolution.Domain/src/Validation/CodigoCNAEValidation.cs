using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Validation
{
    /// <summary>
    /// A set of activity codes needs a name, and each of its lines must pass
    /// LineaCodigoCNAEValidation.
    /// </summary>
    public class CodigoCNAEValidation : InternalAbstractValidator<CodigoCNAE>
    {
        public CodigoCNAEValidation()
        {
            RuleFor(x => x.Nombre).NotNull();
            RuleForEach(x => x.LineasCodigoCnae).SetValidator(new LineaCodigoCNAEValidation());
        }
    }
}
