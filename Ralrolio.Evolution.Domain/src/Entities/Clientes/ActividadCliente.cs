/*
 * Stores one customer activity of a company, with its code, description and who created or last
 * changed it and when. Validation goes through ActividadClienteValidator. The parameterless
 * Validate applies every rule, and the overload applies only one named rule set through
 * DefaultValidators.
 */
using System;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    /// <summary>
    /// An activity of the customers of a company.
    /// </summary>
    public class ActividadCliente : ValidatableEntity
    {
        protected internal ActividadCliente()
        {
        }

        public virtual Empresa Empresa { get; set; }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        /// <summary>
        /// Nothing in this class fills these audit fields. The dates stay null and the user names
        /// stay null until a caller sets them.
        /// </summary>
        public DateTime? FechaAlta { get; set; }

        public DateTime? FechaUltimaModificacion { get; set; }

        public string UsuarioAlta { get; set; }

        public string UsuarioModificacion { get; set; }

        public override InternalValidationResult Validate()
        {
            return new ActividadClienteValidator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new ActividadClienteValidator(), this, ruleSet);
        }
    }
}
