using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A note of a given kind.
    /// </summary>
    public class Nota : Entity
    {
        protected internal Nota()
        {
        }

        public virtual TipoNota Tipo { get; set; }

        public string Contenido { get; set; }
    }
}
