/*
 * Code and description entity with no domain signature. Its Validate overloads pass the instance
 * to SituacionAplicacionValidation, the rule-set overload through DefaultValidators.
 */
using System;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class SituacionAplicacion : ValidatableEntity
    {
        /// <summary>
        /// Protected internal: only this assembly or derived types can create instances.
        /// </summary>
        protected internal SituacionAplicacion()
        {
        }

        public String Codigo { get; set; }

        public String Descripcion { get; set; }

        public override InternalValidationResult Validate()
        {
            return new SituacionAplicacionValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new SituacionAplicacionValidation(), this, ruleSet);
        }
    }
}
