/*
 * Stores a currency's code, description and symbol. It validates through a new MonedaValidator on
 * each call, either with all rules or, through DefaultValidators, with only the named rule set.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A currency: code, description and symbol.
    /// </summary>
    public class Moneda : ValidatableEntity
    {
        protected internal Moneda()
        {
        }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public string Simbolo { get; set; }

        public override InternalValidationResult Validate()
        {
            return new MonedaValidator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new MonedaValidator(), this, ruleSet);
        }
    }
}
