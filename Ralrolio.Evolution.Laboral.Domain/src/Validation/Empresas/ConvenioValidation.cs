/*
 * Requires a code and a year on each Convenio, and passes every IT guarantee to
 * GarantiaITValidation and every extra payment to PagaExtraValidation.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Empresas
{
    public class ConvenioValidation : InternalAbstractValidator<Convenio>
    {
        public ConvenioValidation()
        {

            RuleFor(x => x.Codigo).NotEmpty();
            // As with the code, NotEmpty treats a year equal to the default value as missing.
            RuleFor(x => x.Anyo).NotEmpty();
            RuleForEach(x => x.GarantiasIt).SetValidator(new GarantiaITValidation());
            RuleForEach(x => x.PagasExtra).SetValidator(new PagaExtraValidation());
        }
    }

  
}
