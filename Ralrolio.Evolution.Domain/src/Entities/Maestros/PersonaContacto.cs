/*
 * A Persona that also belongs to a company and has a Domicilio. It overrides both Validate methods
 * so that PersonaContactoValidation is used instead of whatever the base type checks. The rule-set
 * overload goes through DefaultValidators.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A contact person of a company, with an address.
    /// </summary>
    public class PersonaContacto : Persona
    {
        protected internal PersonaContacto()
        {
        }

        public virtual Empresa Empresa { get; set; }

        public virtual Domicilio Domicilio { get; set; }

        public override InternalValidationResult Validate()
        {
            return new PersonaContactoValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new PersonaContactoValidation(), this, ruleSet);
        }
    }
}
