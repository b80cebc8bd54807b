/*
 * Defines a company's reference for entry lines, identified by its code and description. It offers
 * chainable With setters and validates through ReferenciaApunteContableValidator, either over the
 * full validator or over a named rule set through DefaultValidators.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation;
using System.Globalization;
using fc = Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    public class ReferenciaApunteContable : ValidatableEntity
    {
        /// <summary>
        /// Because this constructor is protected internal, only code in this assembly or a derived
        /// class can construct a reference.
        /// </summary>
        protected internal ReferenciaApunteContable()
        {
        }

        [DomainSignature]
        public string Codigo { get; set; }

        [DomainSignature]
        public string Descripcion { get; set; }

        public virtual Empresa Empresa { get; set; }

        public override InternalValidationResult Validate()
        {
            return new ReferenciaApunteContableValidator().Validate(this);
        }

        public override fc.InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new ReferenciaApunteContableValidator(), this, ruleSet: ruleSet);
        }

        /// <summary>
        /// Each With method sets one property on this instance and returns the same instance, which
        /// allows chained calls.
        /// </summary>
        public ReferenciaApunteContable WithCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }
        public ReferenciaApunteContable WithDescription(string description)
        {
            Descripcion = description;
            return this;
        }

        public ReferenciaApunteContable WithCompany(Empresa empresa)
        {
            Empresa = empresa;
            return this;
        }


        /// <summary>
        /// Shows only the description, unlike ConceptoApunteContable, which puts the code in front.
        /// A null Descripcion produces empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}", Descripcion);
        }

    }
}
