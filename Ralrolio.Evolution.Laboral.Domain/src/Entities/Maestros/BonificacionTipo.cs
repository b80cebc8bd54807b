/*
 * Defines a bonus type as a validatable entity with a string code, a description and a
 * ConceptosActivados flag, which TipoBonificacionValidation checks.
 */
using System;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Bonus type; ConceptosActivados is a per-type flag that travels with the type.
    /// </summary>
    public class BonificacionTipo : ValidatableEntity
    {
        protected internal BonificacionTipo()
        {
        }

        public String Codigo { get; set; }

        public String Descripcion { get; set; }

        public Boolean ConceptosActivados { get; set; }

        public override InternalValidationResult Validate()
        {
            return new TipoBonificacionValidation().Validate(this);
        }

        /// <summary>
        /// Hands a new TipoBonificacionValidation to DefaultValidators together with the rule set
        /// name.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new TipoBonificacionValidation(), this, ruleSet);
        }
    }
}
