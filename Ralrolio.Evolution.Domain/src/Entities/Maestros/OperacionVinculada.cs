/*
 * Stores one linked-party operation entry with its key, display order, texts, numeric type and a
 * user name. It has no validation, since it derives directly from Entity.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// An operation with a linked third party (table OperacionVinculadas).
    /// </summary>
    public class OperacionVinculada : Entity
    {
        protected internal OperacionVinculada()
        {
        }

        public string Clave { get; set; }

        /// <summary>
        /// Orden is a plain int that this class never checks for uniqueness.
        /// </summary>
        public int Orden { get; set; }

        public string Descripcion { get; set; }

        public string Observaciones { get; set; }

        public string Nombre { get; set; }

        public int Tipo { get; set; }

        public string Usuario { get; set; }
    }
}
