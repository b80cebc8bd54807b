/*
 * Describes a shipping-cost entry by code and description, with a bonus percentage and audit
 * fields, and checks itself through PorteValidator. Unlike the route, subgroup and client-type
 * classes, it holds no Empresa reference and offers no fluent With methods.
 */
using System;

using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    public class Porte : ValidatableEntity
    {
        #region Members

        private string _codigo;
        private string _descripcion;
        /// <summary>
        /// Stored as a raw double with no range check; nothing here limits it to 0–100 or rejects
        /// negatives.
        /// </summary>
        private double _porcentajeBonificacion;
        /// <summary>
        /// The four audit fields are nullable and nothing in this class fills them, so they stay
        /// null until a caller sets them.
        /// </summary>
        private DateTime? _fechaAlta;
        private DateTime? _fechaUltimaModificacion;
        private string _usuarioAlta;
        private string _usuarioModificacion;

        #endregion

        #region Constructor

        protected internal Porte() { }
        #endregion
        #region Properties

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

        public double PorcentajeBonificacion
        {
            get { return _porcentajeBonificacion; }
            set { _porcentajeBonificacion = value; }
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
        /// Builds a new PorteValidator on each call and runs it against this instance without
        /// naming a rule set.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new PorteValidator().Validate(this);
        }

        /// <summary>
        /// Uses the same validator as Validate(), but passes it with this instance, a null third
        /// argument and the rule-set name to DefaultValidators.Validate&lt;Porte&gt;.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<Porte>(new PorteValidator(), this, null, ruleSet);
        }
        #endregion
    }
}
