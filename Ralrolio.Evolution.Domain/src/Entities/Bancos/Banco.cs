/*
 * Holds a bank's codes, name, SWIFT/BIC and Activo value, and validates itself through
 * BancoValidation. Validate applies all of its rules, while Validate(ruleSet) applies only the
 * named set through DefaultValidators. Both build a fresh validator on each call, so nothing
 * carries over between validations.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Bancos
{
    /// <summary>
    /// A bank: its code (CodigoBanco/CodigoEntidad as in account numbers), name and SWIFT/BIC.
    /// </summary>
    public class Banco : ValidatableEntity
    {
        /// <summary>
        /// Because this constructor is protected internal, code outside the assembly cannot create
        /// a bank directly; BancoFactory.CreateBanco is the way to get one.
        /// </summary>
        protected internal Banco()
        {
        }

        public string Codigo { get; set; }

        public string CodigoBanco { get; set; }

        public string CodigoEntidad { get; set; }

        public string Nombre { get; set; }

        public string SWIFTBIC { get; set; }

        public Activo Activo { get; set; }

        public override InternalValidationResult Validate()
        {
            return new BancoValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new BancoValidation(), this, ruleSet);
        }
    }
}
