/*
 * Entity identified by its string Codigo as domain signature, with a Nombre. It is validated
 * through TiposAnotacionesValidation, and ToString shows code and name.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using System.Globalization;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;


namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class TipoAnotacion : ValidatableEntity
    {
        protected internal TipoAnotacion()
        {
        }

        [DomainSignature]
        public String Codigo { get; set; }

        public String Nombre { get; set; }

        public override InternalValidationResult Validate()
        {
            return new TiposAnotacionesValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new TiposAnotacionesValidation(), this, ruleSet);
        }

        public override string ToString()
        {
            // Uses the current culture, e.g. Codigo "A1" and Nombre "Baja" give "A1 - Baja"; a
            // null Nombre gives "A1 - ".
            return String.Format(CultureInfo.CurrentCulture,"{0} - {1}", this.Codigo, this.Nombre);
        }
    }
}
