/*
 * Validates INEM agency records: a required code of one to five characters, maximum lengths on the
 * text fields, and nested validators for the street type and the province.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class AgenciaINEMValidation : InternalAbstractValidator<AgenciaINEM>
    {
        public AgenciaINEMValidation()
        {
            // NotNull is needed because FluentValidation's Length rule lets a null string pass.
            RuleFor(x => x.Codigo).NotNull().Length(1, 5);
            RuleFor(x => x.OficinaEmpleo).Length(0, 25);

            RuleFor(x => x.Via).SetValidator(new Ralrolio.Evolution.Domain.Validation.TipoViaValidation());

            RuleFor(x => x.Domicilio).Length(0, 25);
            RuleFor(x => x.CodigoPostal).Length(0, 5);

            RuleFor(x => x.Provincia).SetValidator(new Ralrolio.Evolution.Domain.Validation.ProvinciaValidation());

            RuleFor(x => x.Telefono).Length(0, 10);
            RuleFor(x => x.Fax).Length(0, 10);
        }
    }
}
