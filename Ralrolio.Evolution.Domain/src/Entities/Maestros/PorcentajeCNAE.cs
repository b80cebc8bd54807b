/*
 * Stores, for one activity code line and one year, the two rates IMS and IT as decimals. It
 * validates through PorcentajeCNAEValidation, with all rules or only one named rule set.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// The accident insurance rates (IMS and IT) of an activity code in one year.
    /// </summary>
    public class PorcentajeCNAE : ValidatableEntity
    {
        protected internal PorcentajeCNAE()
        {
        }

        /// <summary>
        /// One record holds one year. This class does nothing to stop two records for the same line
        /// and year.
        /// </summary>
        public int Anyo { get; set; }

        public decimal PorcentajeIMS { get; set; }

        public decimal PorcentajeIT { get; set; }

        public virtual LineaCodigoCNAE LineaCodigoCnae { get; set; }

        public override InternalValidationResult Validate()
        {
            return new PorcentajeCNAEValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new PorcentajeCNAEValidation(), this, ruleSet);
        }
    }
}
