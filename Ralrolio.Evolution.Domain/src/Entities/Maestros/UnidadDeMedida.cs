/*
 * Stores a company's unit of measure by code and name. Validation uses UnidadDeMedidaValidator
 * from the invoicing validation namespace, with all rules or with only a named rule set.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Facturacion.Domain.Validation.Articulos;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A unit of measure of a company.
    /// </summary>
    public class UnidadDeMedida : ValidatableEntity
    {
        protected internal UnidadDeMedida()
        {
        }

        /// <summary>
        /// Each unit belongs to one company, so two companies can each have a unit with the same
        /// code.
        /// </summary>
        public virtual Empresa Empresa { get; set; }

        public string Codigo { get; set; }

        public string Nombre { get; set; }

        public override InternalValidationResult Validate()
        {
            return new UnidadDeMedidaValidator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new UnidadDeMedidaValidator(), this, ruleSet);
        }
    }
}
