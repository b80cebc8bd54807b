/*
 * Holds a company reference, a code, a description and a company account reference, validated by
 * FamiliaValidator either directly or through DefaultValidators with a rule-set name. WithCodigo,
 * WithDescription and WithCompany change the instance in place and return it for chaining, and
 * ToString joins code and description for display.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class Familia : ValidatableEntity
    {
        #region Attributes

        private Empresa _empresa;
        private string _codigo;
        private string _descripcion;
        /// <summary>
        /// A reference to a CuentaContableEmpresa, separate from Empresa; nothing here requires the
        /// two to match.
        /// </summary>
        private CuentaContableEmpresa _subCuenta;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected internal, so instances come only from this assembly or a derived type.
        /// </summary>
        protected internal Familia() { }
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

        public virtual CuentaContableEmpresa SubCuenta
        {
            get { return _subCuenta; }
            set { _subCuenta = value; }
        }

        #endregion

        public override InternalValidationResult Validate()
        {
            // A new validator is built on every call, so no state is shared between validations.
            return new FamiliaValidator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new FamiliaValidator(), this, null, ruleSet);
        }

        /// <summary>
        /// Returns this, so WithCodigo("01").WithDescription("Bebidas") sets both on one instance.
        /// </summary>
        public Familia WithCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        public Familia WithDescription(string descripcion)
        {
            this.Descripcion = descripcion;
            return this;
        }

        public Familia WithCompany(Empresa empresa)
        {
            this.Empresa = empresa;
            return this;
        }

        /// <summary>
        /// With code "01" and description "Bebidas" this gives "01 - Bebidas"; a null value formats
        /// as empty, so a null code gives " - Bebidas".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", this.Codigo, this.Descripcion);
        }
    }
}
