/*
 * Holds a string code and a description with no company reference, and validates itself through
 * EstadoArticuloValidator. Validate calls the validator directly; Validate(ruleSet) goes through
 * DefaultValidators with the rule-set name.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class EstadoArticulo : ValidatableEntity
    {
        #region Attributes
        private string _codigo;
        private string _descripcion;
        #endregion

        #region Constructor
        /// <summary>
        /// Protected internal, so only this assembly or a derived type can create instances.
        /// </summary>
        protected internal EstadoArticulo()
        {
        }
        #endregion

        public string Codigo
        {
            get { return this._codigo; }
            set { this._codigo = value; }
        }

        public string Descripcion
        {
            get { return this._descripcion; }
            set { this._descripcion = value; }
        }

        public override InternalValidationResult Validate()
        {
            return new EstadoArticuloValidator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // The type argument EstadoArticulo is written out here, while sibling classes leave it
            // to inference; the call is otherwise the same, with null passed as the third
            // argument.
            return DefaultValidators.Validate<EstadoArticulo>(new EstadoArticuloValidator(), this, null, ruleSet);
        }
    }
}
