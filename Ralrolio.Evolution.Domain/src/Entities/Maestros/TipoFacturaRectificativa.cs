/*
 * Stores a kind of corrective invoice as a code, a description and an int Version, with no
 * validation.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A kind of corrective invoice.
    /// </summary>
    public class TipoFacturaRectificativa : Entity
    {
        protected internal TipoFacturaRectificativa()
        {
        }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public int Version { get; set; }
    }
}
