/*
 * Validates a Centro only through its agreements: each element of Convenios goes to
 * ConvenioValidation, which in turn checks its IT guarantees and extra payments.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Empresas
{
    public class CentroValidation : InternalAbstractValidator<Centro>
    {
        public CentroValidation()
        {
            RuleForEach(x => x.Convenios).SetValidator(new ConvenioValidation());
        }
    }
}
