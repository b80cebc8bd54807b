using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A kind of operation with a linked third party.
    /// </summary>
    public class TipoOperacionVinculada : Entity
    {
        protected internal TipoOperacionVinculada()
        {
        }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }
    }
}
