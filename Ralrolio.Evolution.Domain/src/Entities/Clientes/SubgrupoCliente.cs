/*
 * Holds a client subgroup record scoped to an Empresa: code, description, and creation and
 * modification timestamps and users, checked by SubgrupoClienteValidator. Fields are filled
 * through setters or the chained With methods, and validation is the only behaviour it adds.
 */
using System;

using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    public class SubgrupoCliente : ValidatableEntity
    {
        #region Members

        /// <summary>
        /// May be null; nothing in this class requires a subgroup to have a company.
        /// </summary>
        private Empresa _empresa;

        private string _codigo;
        private string _descripcion;

        /// <summary>
        /// Nullable dates and user strings for creation and last change; this class only stores
        /// them and never fills them itself.
        /// </summary>
        private DateTime? _fechaAlta;
        private DateTime? _fechaUltimaModificacion;
        
        private string _usuarioAlta;
        private string _usuarioModificacion;

        #endregion

        #region Constructor

        protected internal SubgrupoCliente() { }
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
        /// Builds a fresh SubgrupoClienteValidator and applies it to this instance without a
        /// rule-set name.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new SubgrupoClienteValidator().Validate(this);
        }

        /// <summary>
        /// Passes a fresh validator, this instance, null and the given rule-set name to
        /// DefaultValidators.Validate&lt;SubgrupoCliente&gt;.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<SubgrupoCliente>(new SubgrupoClienteValidator(), this, null, ruleSet);
        }
        #endregion

        #region Fluent-API Methods

        /// <summary>
        /// Sets Codigo and returns this, so it chains with WithDescription; the value is stored
        /// with no trimming or checks.
        /// </summary>
        public SubgrupoCliente WithCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }
        public SubgrupoCliente WithDescription(string description)
        {
            Descripcion = description;
            return this;
        }
        #endregion
    }
}
