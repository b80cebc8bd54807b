using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A valuation method for operations with a linked third party.
    /// </summary>
    public class ModeloValoracion : Entity
    {
        protected internal ModeloValoracion()
        {
        }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }
    }
}
