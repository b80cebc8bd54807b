/*
 * A carrier third party with no data of its own; it only sends its validation to
 * AgenciaTransporteValidator, running either every rule or, through DefaultValidators, one named
 * rule set.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    /// <summary>
    /// A carrier: a third party that transports the goods of the company.
    /// </summary>
    public class AgenciaTransporte : Tercero
    {
        /// <summary>
        /// Being protected internal, carriers can only be created inside the domain assembly or by
        /// subclasses.
        /// </summary>
        protected internal AgenciaTransporte()
        {
        }

        public override InternalValidationResult Validate()
        {
            return new AgenciaTransporteValidator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // Each call builds a fresh validator, so no validator state carries over between
            // validations.
            return DefaultValidators.Validate(new AgenciaTransporteValidator(), this, ruleSet);
        }
    }
}
