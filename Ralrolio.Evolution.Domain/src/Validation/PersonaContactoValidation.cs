/*
 * Requires a PersonaContacto to have a non-null Nombre; no other field is checked by this
 * validator.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation
{
    public class PersonaContactoValidation : InternalAbstractValidator<PersonaContacto>
    {
        public PersonaContactoValidation()
        {
            RuleFor(x => x.Nombre).NotNull();
        }
    }
}
