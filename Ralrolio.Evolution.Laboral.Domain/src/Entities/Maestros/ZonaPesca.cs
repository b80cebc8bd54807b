/*
 * A fishing zone lookup entity holding a code, marked as its domain signature, and a description.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class ZonaPesca : Entity
    {
        protected internal ZonaPesca() { }

        [DomainSignature]
        public string Codigo { get; set; }

        public string Descripcion { get; set; }
    }
}
