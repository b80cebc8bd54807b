/*
 * Holds a company reference, a code and a description, and validates itself through
 * Familia2Validator, either directly or via DefaultValidators with a rule-set name. WithCodigo,
 * WithDescription and WithCompany change the instance in place and return it for chaining, and
 * ToString joins code and description with " - ".
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class Familia2 : ValidatableEntity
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
        protected internal Familia2() { }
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
            // A new validator is created for each call, so no validator state carries over.
            return new Familia2Validator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // Passes null as the third argument next to ruleSet; which rules run is decided inside
            // DefaultValidators.
            return DefaultValidators.Validate(new Familia2Validator(), this, null, ruleSet);
        }

        public Familia2 WithCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        public Familia2 WithDescription(string descripcion)
        {
            this.Descripcion = descripcion;
            return this;
        }

        /// <summary>
        /// Returns this, so WithCodigo("A").WithCompany(e) sets both values on the same instance.
        /// </summary>
        public Familia2 WithCompany(Empresa empresa)
        {
            this.Empresa = empresa;
            return this;
        }

        /// <summary>
        /// For code "A" and description "Alta" this returns "A - Alta"; a null part formats as an
        /// empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", this.Codigo, this.Descripcion);
        }
    }
}
