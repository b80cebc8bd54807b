/*
 * Links one training entry from the master list to a worker with a date, keeping both sides as
 * references.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    public class FormacionComplementariaTrabajador : Entity
    {
        public virtual FormacionComplementaria FormacionComplementaria { get; set; }
        public DateTime Fecha { get; set; }
        public virtual Trabajador Trabajador { get; set; }
    }
}
