/*
 * Stores a company's free customer classifier, with its code, description and audit fields. It
 * derives from Entity rather than ValidatableEntity, so it has no Validate methods of its own.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    /// <summary>
    /// A free classifier for the customers of a company.
    /// </summary>
    public class ClasificadorLibreCliente : Entity
    {
        protected internal ClasificadorLibreCliente()
        {
        }

        public virtual Empresa Empresa { get; set; }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public DateTime? FechaAlta { get; set; }

        public DateTime? FechaUltimaModificacion { get; set; }

        public string UsuarioAlta { get; set; }

        public string UsuarioModificacion { get; set; }
    }
}
