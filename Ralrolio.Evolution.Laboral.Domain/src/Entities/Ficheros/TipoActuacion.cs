/*
 * Catalogue entity pairing a Codigo with a Descripcion. Only this assembly or a subclass can
 * construct it.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros
{
    public class TipoActuacion : Entity
    {
        protected internal TipoActuacion() { }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }
    }
}
