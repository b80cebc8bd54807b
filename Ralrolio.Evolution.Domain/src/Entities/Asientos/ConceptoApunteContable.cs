/*
 * Defines a company's concept code for entry lines, identified by its code and description. It
 * offers chainable setters for building an instance and validates through
 * ConceptoApunteContableValidator, either over the full validator or over a named rule set through
 * DefaultValidators.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation;
using System.Globalization;
using fc = Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    public class ConceptoApunteContable : ValidatableEntity
    {
        protected internal ConceptoApunteContable()
        {
        }

        [DomainSignature]
        public string Codigo { get; set; }

        [DomainSignature]
        public string Descripcion { get; set; }

        public virtual Empresa Empresa { get; set; }

        public override InternalValidationResult Validate()
        {
            return new ConceptoApunteContableValidator().Validate(this);
        }
        public override fc.InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new ConceptoApunteContableValidator(), this, ruleSet: ruleSet);
        }
        
        /// <summary>
        /// Each With method assigns one property on this same instance and returns it, so calls can
        /// be chained without copying. For example,
        /// WithCodigo("01").WithDescription("Nómina").WithCompany(e) fills all three properties on
        /// one object.
        /// </summary>
        public ConceptoApunteContable WithCodigo (string codigo)
        {
            Codigo = codigo;
            return this;
        }
        public ConceptoApunteContable WithDescription(string description)
        {
            Descripcion = description;
            return this;
        }

        public ConceptoApunteContable WithCompany(Empresa empresa)
        {
            Empresa = empresa;
            return this;
        }

        
        /// <summary>
        /// Formats the code and the description joined by a dash, so Codigo 01 with Descripcion
        /// Nómina gives "01 - Nómina". A null property appears as empty text in the result.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
        }

    }
}
