/*
 * Entity for one suspension or reduction period between Desde and Hasta. It carries the
 * HorarioReduccion intervals attached to it and has no logic.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE
{
    public class PeriodoSuspReduc : Entity
    {
        public DateTime Desde { get; set; }

        public DateTime Hasta { get; set; }

        public virtual IList<HorarioReduccion> HorariosReduccion { get; set; }
    }
}
