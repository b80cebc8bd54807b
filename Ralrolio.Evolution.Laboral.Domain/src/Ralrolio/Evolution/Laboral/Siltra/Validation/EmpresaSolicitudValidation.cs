/*
 * Sets a single FluentValidation rule for EmpresaSolicitud: its Empresa property must not be null.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Siltra.Validation
{
    public class EmpresaSolicitudValidation : InternalAbstractValidator<EmpresaSolicitud>
    {
        public EmpresaSolicitudValidation()
        {
            base.RuleFor(x => x.Empresa).NotNull();
        }
    }
}
