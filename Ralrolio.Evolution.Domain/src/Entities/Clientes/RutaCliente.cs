/*
 * Represents a company-scoped code and description entry with creation and modification audit
 * fields, validated by RutaClienteValidator. It can be filled through its setters or through
 * chained WithCodigo and WithDescription calls, and the Validate overloads are the only logic it
 * holds.
 */
using System;

using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    public class RutaCliente : ValidatableEntity
    {
        #region Members

        /// <summary>
        /// Company the entry belongs to; there is no fluent setter for it, so it must be assigned
        /// through the property.
        /// </summary>
        private Empresa _empresa;

        private string _codigo;
        private string _descripcion;

        /// <summary>
        /// Audit timestamps and user names are never set by this class; they keep whatever a caller
        /// assigns and are null by default.
        /// </summary>
        private DateTime? _fechaAlta;
        private DateTime? _fechaUltimaModificacion;
        
        private string _usuarioAlta;
        private string _usuarioModificacion;

        #endregion

        #region Constructor

        protected internal RutaCliente() { }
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
        /// A new RutaClienteValidator is built on every call and run against this instance.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new RutaClienteValidator().Validate(this);
        }

        /// <summary>
        /// Forwards to DefaultValidators.Validate&lt;RutaCliente&gt; with the rule-set name and a
        /// null third argument.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<RutaCliente>(new RutaClienteValidator(), this, null, ruleSet);
        }
        #endregion

        #region Fluent-API Methods

        /// <summary>
        /// Both With methods assign one property and return this, so
        /// WithCodigo("01").WithDescription("Norte") leaves Codigo "01" and Descripcion "Norte" on
        /// the same object.
        /// </summary>
        public RutaCliente WithCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }
        public RutaCliente WithDescription(string description)
        {
            Descripcion = description;
            return this;
        }
        #endregion
    }
}
