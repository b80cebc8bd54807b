using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A kind of link between a third party and the company.
    /// </summary>
    public class TipoVinculacion : Entity
    {
        protected internal TipoVinculacion()
        {
        }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }
    }
}
