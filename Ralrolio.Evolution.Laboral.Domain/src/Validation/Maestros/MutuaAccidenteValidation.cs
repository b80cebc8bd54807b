/*
 * Checks an accident mutual: the code is required and up to five characters, the other text fields
 * are capped in length, and street type and province use their own validators.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Validation;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class MutuaAccidenteValidation : InternalAbstractValidator<MutuaAccidente>
    {
        public MutuaAccidenteValidation()
        {
            RuleFor(x => x.Codigo).NotEmpty().Length(1, 5);
            // Length(0, n) lets empty values through, so these fields are optional and only their
            // maximum length is enforced.
            RuleFor(x => x.NIFCIF).Length(0, 10);
            RuleFor(x => x.Via).SetValidator(new TipoViaValidation());
            RuleFor(x => x.Domicilio).Length(0, 25);
            RuleFor(x => x.CodigoPostal).Length(0, 5);
            RuleFor(x => x.Provincia).SetValidator(new ProvinciaValidation());
            RuleFor(x => x.Telefono).Length(0, 10);
            RuleFor(x => x.Fax).Length(0, 10);
        }
    }
}
