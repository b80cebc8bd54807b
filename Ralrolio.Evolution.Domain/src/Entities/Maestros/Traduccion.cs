/*
 * Stores one text label for one language. Validation is done by TraduccionValidator, with all its
 * rules or with only a named rule set through DefaultValidators.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A text in one language.
    /// </summary>
    public class Traduccion : ValidatableEntity
    {
        protected internal Traduccion()
        {
        }

        public virtual Idioma Idioma { get; set; }

        public string Label { get; set; }

        public override InternalValidationResult Validate()
        {
            return new TraduccionValidator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new TraduccionValidator(), this, ruleSet);
        }
    }
}
