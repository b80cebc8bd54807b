/*
 * Stores a string code and a description for a worker group and delegates validation to a new
 * ColectivoIncentivadoValidation, either with all rules or with one named rule set.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    using Ralrolio.Core.Infraestructure.Validation;
    using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

    /// <summary>
    /// Incentivised worker group referenced by bonuses, checked by its own validator.
    /// </summary>
    public class ColectivoIncentivado : ValidatableEntity
    {
        /// <summary>
        /// Protected internal, so only this assembly or a derived type can create one.
        /// </summary>
        protected internal ColectivoIncentivado()
        {
        }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public override InternalValidationResult Validate() { return new ColectivoIncentivadoValidation().Validate(this); }

        public override InternalValidationResult Validate(string ruleSet) { return DefaultValidators.Validate(new ColectivoIncentivadoValidation(), this, ruleSet); }
    }
}
