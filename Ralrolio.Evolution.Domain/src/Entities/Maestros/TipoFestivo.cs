/*
 * Wraps a TipoFestivoEnum value in an entity so that it can be stored and validated through
 * TipoFestivoValidation, with all rules or with one named rule set.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// The kind of a holiday (national, regional, local ...).
    /// </summary>
    public class TipoFestivo : ValidatableEntity
    {
        protected internal TipoFestivo()
        {
        }

        public TipoFestivoEnum Value { get; set; }

        public override InternalValidationResult Validate()
        {
            return new TipoFestivoValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new TipoFestivoValidation(), this, ruleSet);
        }
    }
}
