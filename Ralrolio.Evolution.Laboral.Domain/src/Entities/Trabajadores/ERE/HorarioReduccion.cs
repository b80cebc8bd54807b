/*
 * Entity for one reduced-schedule interval, bounded by Desde and Hasta, with no logic of its own.
 */
using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE
{
    public class HorarioReduccion : Entity
    {
        public DateTime Desde { get; set; }

        public DateTime Hasta { get; set; }
    }
}
