/*
 * Holds a master record with a code, office name, street type, address, postal code, town,
 * province, phone and fax. Codigo is the only property marked as the domain signature. Validate
 * hands the instance to AgenciaINEMValidation; the rule-set overload goes through
 * DefaultValidators with the given rule set.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class AgenciaINEM : ValidatableEntity
    {
        /// <summary>
        /// Protected internal, so only this assembly or derived types can create instances.
        /// </summary>
        protected internal AgenciaINEM()
        {
        }


        [DomainSignature]
        public string Codigo { get; set; }

        public string OficinaEmpleo { get; set; }

        public TipoVia Via { get; set; }

        public string Domicilio { get; set; }

        public string CodigoPostal { get; set; }

        #region Localidad (GRupo Poblacion)

        public virtual Poblacion Poblacion { get; set; }

        public virtual Provincia Provincia { get; set; }
        #endregion

        public string Telefono { get; set; }

        public string Fax { get; set; }

        public override InternalValidationResult Validate()
        {
            return new AgenciaINEMValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new AgenciaINEMValidation(), this, ruleSet);
        }
    }
}
