/*
 * Stores a customer chain that belongs to one company, with its code, description and creation and
 * change audit data. Both Validate overloads create a new CadenaClienteValidator each time. The
 * overload that takes a name runs only that rule set, through DefaultValidators.
 */
using System;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    /// <summary>
    /// A chain of stores that customers of a company may belong to.
    /// </summary>
    public class CadenaCliente : ValidatableEntity
    {
        protected internal CadenaCliente()
        {
        }

        public virtual Empresa Empresa { get; set; }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        /// <summary>
        /// Both dates are nullable and are never stamped here, so a record that has never been
        /// saved or edited can carry no dates at all.
        /// </summary>
        public DateTime? FechaAlta { get; set; }

        public DateTime? FechaUltimaModificacion { get; set; }

        public string UsuarioAlta { get; set; }

        public string UsuarioModificacion { get; set; }

        public override InternalValidationResult Validate()
        {
            return new CadenaClienteValidator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new CadenaClienteValidator(), this, ruleSet);
        }
    }
}
