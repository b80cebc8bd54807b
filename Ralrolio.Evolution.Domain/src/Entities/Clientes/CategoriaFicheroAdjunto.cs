using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    /// <summary>
    /// A category of the files attached to third parties of a company.
    /// </summary>
    public class CategoriaFicheroAdjunto : Entity
    {
        protected internal CategoriaFicheroAdjunto()
        {
        }

        public virtual Empresa Empresa { get; set; }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public DateTime? FechaAlta { get; set; }

        public DateTime? FechaUltimaModificacion { get; set; }

        public string UsuarioAlta { get; set; }

        public string UsuarioModificacion { get; set; }
    }
}
