using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Empresas
{
    /// <summary>
    /// The legal form of a company; MostrarERAR tells whether it takes an ERAR.
    /// </summary>
    public class TipoEntidad : Entity
    {
        protected internal TipoEntidad()
        {
        }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public bool MostrarERAR { get; set; }
    }
}
