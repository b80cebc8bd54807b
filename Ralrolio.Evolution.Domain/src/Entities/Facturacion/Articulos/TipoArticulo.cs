/*
 * Holds a company reference, a code, a description and two flags, validated by
 * TipoArticuloValidator either directly or through DefaultValidators with a rule-set name.
 * WithCodigo and WithDescription change the instance in place and return it for chaining.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class TipoArticulo : ValidatableEntity
    {
        #region Attributes
        private Empresa _empresa;
        private string _codigo;
        private string _descripcion;
        /// <summary>
        /// Both flags start as false, so a new instance has RealizarMovimiento and
        /// PermiteStockNegativo off until set.
        /// </summary>
        private bool _realizarMovimiento;
        private bool _permiteStockNegativo;

        #endregion

        #region Constructor
        /// <summary>
        /// Protected internal, so instances come only from this assembly or a derived type.
        /// </summary>
        protected internal TipoArticulo() { }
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

        public bool RealizarMovimiento
        {
            get { return _realizarMovimiento; }
            set { _realizarMovimiento = value; }
        }

        public bool PermiteStockNegativo
        {
            get { return _permiteStockNegativo; }
            set { _permiteStockNegativo = value; }
        }

        #endregion

        public override InternalValidationResult Validate()
        {
            // A new validator is built for each call, so no validator state is shared.
            return new TipoArticuloValidator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // Passes null as the third argument next to ruleSet; which rules run is decided inside
            // DefaultValidators.
            return DefaultValidators.Validate(new TipoArticuloValidator(), this, null, ruleSet);
        }

        public TipoArticulo WithCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        /// <summary>
        /// Returns this, so WithCodigo("T1").WithDescription("Normal") sets both on one instance.
        /// </summary>
        public TipoArticulo WithDescription(string descripcion)
        {
            this.Descripcion = descripcion;
            return this;
        }
    }
}
