/*
 * Codigo must be non-empty and 1 to 4 characters long, while Descripcion may be null or at most
 * 150 characters, since Length lets null pass.
 */
using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class CodigoCNOValidation : InternalAbstractValidator<CodigoCNO>
    {
        public CodigoCNOValidation()
		{
            RuleFor(x => x.Codigo).NotEmpty().Length(1, 4);
			RuleFor(x => x.Descripcion).Length(0, 150);
		}
    }
}
