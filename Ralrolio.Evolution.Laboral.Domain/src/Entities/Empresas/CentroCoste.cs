/*
 * Cost-centre entity identified by Codigo that validates itself through CentroCosteValidator and
 * shows itself as code and description.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Validation.Empresas;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    public class CentroCoste : ValidatableEntity
    {
        protected internal CentroCoste()
        {
        }

        /// <summary>
        /// Codigo carries the domain-signature and clonable markers, so it is the field these
        /// framework attributes pick up.
        /// </summary>
        [DomainSignature]
        [Clonable]
        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        #region Validaciones
        public override InternalValidationResult Validate()
        {
            return new CentroCosteValidator().Validate(this);
        }

        /// <summary>
        /// Runs the same validator through DefaultValidators, limited to the named rule set, and
        /// passes null for the third argument.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new CentroCosteValidator(), this, null, ruleSet);
        }
        #endregion

        public override string ToString()
        {
            // Codigo "01" with Descripcion "Norte" gives "01 - Norte". A null part prints as
            // empty, so a null Codigo gives " - Norte".
            return string.Format("{0} - {1}",
                                  this.Codigo,
                                  this.Descripcion);
        }
    }
}
