/*
 * Describes a journal type: a Codigo and Descripcion pair owned by one Empresa. Validation is
 * handed to a fresh TipoDiarioValidator on each call, either whole or for one named rule set. The
 * With* setters return the same instance, so a new entry can be filled in one chained expression.
 */
using System.Globalization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    public class TipoDiario : ValidatableEntity
    {
        private string codigo;
        private string descripcion;
        private Empresa empresa;

        /// <summary>
        /// Protected internal, so code outside this assembly can only get instances through a
        /// subclass or a factory in this assembly.
        /// </summary>
        protected internal TipoDiario()
        {
        }

        /// <summary>
        /// Codigo and Descripcion carry DomainSignature; Empresa does not.
        /// </summary>
        [DomainSignature]
        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        [DomainSignature]
        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }

        public virtual Empresa Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }

        public override InternalValidationResult Validate()
        {
            return new TipoDiarioValidator().Validate(this);
        }

        /// <summary>
        /// The third argument is passed as null; only the rule set name narrows which rules run.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new TipoDiarioValidator(), this, null, ruleSet);
        }

        public TipoDiario WithCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }

        public TipoDiario WithDescription(string description)
        {
            Descripcion = description;
            return this;
        }

        public TipoDiario WithCompany(Empresa empresa)
        {
            Empresa = empresa;
            return this;
        }

        /// <summary>
        /// Codigo "01" and Descripcion "General" give "01 - General"; a null value prints as an
        /// empty string, so both null gives " - ".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
        }
    }
}
