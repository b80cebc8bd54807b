using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Empresas
{
    /// <summary>
    /// A kind of entity under the income attribution regime (ERAR) that a company may be.
    /// </summary>
    public class ERAR : Entity
    {
        protected internal ERAR()
        {
        }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }
    }
}
