/*
 * Holds a company reference, a string code and a description, and validates itself through
 * ClaseArticuloValidator. Validate runs the validator directly, while Validate(ruleSet) goes
 * through DefaultValidators with the rule-set name. WithCodigo and WithDescription change the
 * instance in place and return it for chaining.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class ClaseArticulo : ValidatableEntity
    {
        #region Attributes
        private Empresa _empresa;
        private string _codigo;
        private string _descripcion;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected internal, so only this assembly or a derived type can create instances.
        /// </summary>
        protected internal ClaseArticulo() { }
        #endregion

        #region Properties

        public virtual Empresa Empresa
        {
            get { return _empresa; }
            set { _empresa = value; }
        }

        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        #endregion

        public override InternalValidationResult Validate()
        {
            // A new validator is created on each call, so no validator state is shared between
            // calls.
            return new ClaseArticuloValidator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // Passes null as the third argument alongside ruleSet; how the rule set narrows the
            // checks is decided inside DefaultValidators.
            return DefaultValidators.Validate(new ClaseArticuloValidator(), this, null, ruleSet);
        }

        public ClaseArticulo WithCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        /// <summary>
        /// Returns this, so WithCodigo("A").WithDescription("Normal") sets both values on the same
        /// instance.
        /// </summary>
        public ClaseArticulo WithDescription(string descripcion)
        {
            this.Descripcion = descripcion;
            return this;
        }
    }
}
