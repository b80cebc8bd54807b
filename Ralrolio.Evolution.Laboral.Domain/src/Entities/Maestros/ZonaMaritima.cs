/*
 * Entity identified by its integer Codigo as domain signature, linked to one ModalidadPesca and to
 * a ZonaPesca list that stays null until assigned.
 */
using Ralrolio.Core.Domain.Entities;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class ZonaMaritima : Entity
    {
        [DomainSignature]
        public int Codigo { get; set; }

        public virtual ModalidadPesca ModalidadPesca { get; set; }

        public virtual IList<ZonaPesca> ZonasPesca { get; set; }
    }
}
