/*
 * Stores the IMS and IT percentages for one year and Ocupacion. It validates itself through
 * PorcentajeOcupacionValidation, either with all rules or with a named rule set passed on to
 * DefaultValidators.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{   
    public class PorcentajeOcupacion : ValidatableEntity
    {
        protected internal PorcentajeOcupacion() { }

        public int Anyo { get; set; }

        public decimal PorcentajeIMS { get; set; }
        
        public decimal PorcentajeIT { get; set; }

        public Ocupacion Ocupacion { get; set; }

        public override InternalValidationResult Validate()
        {
            return new PorcentajeOcupacionValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new PorcentajeOcupacionValidation(), this, null, ruleSet);
        }
    }
}
