/*
 * Declares the field limits for an AdministracionHacienda record: a required Codigo of one to five
 * characters, upper caps on its text fields, and nested checks of Via and Provincia by their own
 * validators.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class AdministracionHaciendaValidation : InternalAbstractValidator<AdministracionHacienda>
    {

        public AdministracionHaciendaValidation()
        {
            // NotNull is needed because Length alone lets a null string pass; an empty string
            // still fails the minimum of 1.
            RuleFor(x => x.Codigo).NotNull().Length(1, 5);
            RuleFor(x => x.Administracion).Length(0, 20); 
            // The child validator runs only when Via is non-null, and the same holds for
            // Provincia.
            RuleFor(x => x.Via).SetValidator(new TipoViaValidation());
            RuleFor(x => x.Domicilio).Length(0, 25);

            RuleFor(x => x.CodigoPostal).Length(0, 5);
            RuleFor(x => x.Provincia).SetValidator(new ProvinciaValidation());

            RuleFor(x => x.Telefono).Length(0, 10);
            RuleFor(x => x.Fax).Length(0, 10);
        }

      
    }

}
