/*
 * Defines a client type as a company-scoped code and description with audit fields, validated
 * through TipoClienteValidator. WithCodigo and WithDescription allow filling it in one expression,
 * and both Validate overloads hand all checking to that validator.
 */
using System;

using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    public class TipoCliente : ValidatableEntity
    {
        #region Members

        /// <summary>
        /// The owning Empresa; there is no fluent setter for it, so it is assigned through the
        /// property and may be left null.
        /// </summary>
        private Empresa _empresa;

        private string _codigo;
        private string _descripcion;

        /// <summary>
        /// Creation and last-change audit values; this class never writes them itself.
        /// </summary>
        private DateTime? _fechaAlta;
        private DateTime? _fechaUltimaModificacion;
        
        private string _usuarioAlta;
        private string _usuarioModificacion;

        #endregion

        #region Constructor

        protected internal TipoCliente() { }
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

        public DateTime? FechaAlta
        {
            get { return _fechaAlta; }
            set { _fechaAlta = value; }
        }

        public DateTime? FechaUltimaModificacion
        {
            get { return _fechaUltimaModificacion; }
            set { _fechaUltimaModificacion = value; }
        }

        public string UsuarioAlta
        {
            get { return _usuarioAlta; }
            set { _usuarioAlta = value; }
        }

        public string UsuarioModificacion
        {
            get { return _usuarioModificacion; }
            set { _usuarioModificacion = value; }
        }
        #endregion

        #region ValidatableEntity

        /// <summary>
        /// Each call constructs a new TipoClienteValidator and returns its result for this
        /// instance.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new TipoClienteValidator().Validate(this);
        }

        /// <summary>
        /// The named rule set reaches DefaultValidators.Validate&lt;TipoCliente&gt; together with a
        /// new validator and a null third argument.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<TipoCliente>(new TipoClienteValidator(), this, null, ruleSet);
        }
        #endregion

        #region Fluent-API Methods

        public TipoCliente WithCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }
        /// <summary>
        /// Sets Descripcion and returns this, so WithCodigo("A").WithDescription("Retail") leaves
        /// both values on one object.
        /// </summary>
        public TipoCliente WithDescription(string description)
        {
            Descripcion = description;
            return this;
        }
        #endregion
    }
}
