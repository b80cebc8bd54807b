using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A subkey of an income tax payment key, as the annual returns list it.
    /// </summary>
    public class SubClavePercepcionIrpf : Entity
    {
        public SubClavePercepcionIrpf()
        {
        }

        public virtual ClavePercepcionIrpf ClavePercepcionIrpf { get; set; }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public bool TrabajadorNoResidente { get; set; }

        public decimal PorcentajeReduccion { get; set; }

        public SubClavePercepcionIrpf WithClavePercepcionIrpf(ClavePercepcionIrpf clavePercepcionIrpf)
        {
            ClavePercepcionIrpf = clavePercepcionIrpf;
            return this;
        }
    }
}
