/*
 * Stores a country with its ISO code as text and a separate numeric code. Validation is done by
 * PaisValidation, either with all its rules or with only one named rule set through
 * DefaultValidators.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A country: ISO code, numeric code and name.
    /// </summary>
    public class Pais : ValidatableEntity
    {
        protected internal Pais()
        {
        }

        public string CodigoISO { get; set; }

        /// <summary>
        /// Codigo is a non-nullable int, so a country whose code has not been set reads 0.
        /// </summary>
        public int Codigo { get; set; }

        public string Nombre { get; set; }

        public override InternalValidationResult Validate()
        {
            return new PaisValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new PaisValidation(), this, ruleSet);
        }
    }
}
