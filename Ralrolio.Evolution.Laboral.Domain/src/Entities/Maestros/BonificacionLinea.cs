/*
 * Entity for one numbered line under a code, carrying a month count, amount, percentage and
 * coefficient. Its Validate overloads use LineaBonificacionValidation, either directly or through
 * DefaultValidators with a named rule set.
 */
using System;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class BonificacionLinea : ValidatableEntity
    {
        protected internal BonificacionLinea()
        {
        }

        /// <summary>
        /// Unlike most sibling entities, no property here carries DomainSignature.
        /// </summary>
        public Int32 Codigo { get; set; }

        public Int32 Linea { get; set; }

        public Int32 Meses { get; set; }

        public Double Importe { get; set; }

        public Double Porcentaje { get; set; }

        public Double Coeficiente { get; set; }

        public override InternalValidationResult Validate()
        {
            return new LineaBonificacionValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new LineaBonificacionValidation(), this, ruleSet);
        }
    }
}
