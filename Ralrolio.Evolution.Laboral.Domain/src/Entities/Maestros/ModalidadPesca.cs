/*
 * A fishing mode lookup entity with a code and a description, and the code is marked as its domain
 * signature.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class ModalidadPesca : Entity
    {
        protected internal ModalidadPesca() { }

        [DomainSignature]
        public string Codigo { get; set; }

        public string Descripcion { get; set; }
    }
}
