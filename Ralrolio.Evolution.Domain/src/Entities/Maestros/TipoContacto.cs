using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A kind of contact person of a company.
    /// </summary>
    public class TipoContacto : Entity
    {
        protected internal TipoContacto()
        {
        }

        public virtual Empresa Empresa { get; set; }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }
    }
}
