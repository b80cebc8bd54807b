/*
 * Validates a ClausulaAsignadaContrato, failing only when ClausulaAsignada is null; the contents
 * of the assigned clause are not checked here.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class ClausulaContratoMaestroValidation : InternalAbstractValidator<ClausulaAsignadaContrato>
    {
        public ClausulaContratoMaestroValidation()
        {
            RuleFor(x => x.ClausulaAsignada).NotNull();
        }
    }
}
