/*
 * Per-worker calendar data for an ERE: an optional FechaExtincion, the PeriodoSuspReduc periods,
 * and an optional PorcentajeReduccion and TipoReduccion. TipoProcedimiento is not nullable, so it
 * always holds an enum value.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Enums.ERE;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE
{
    public class DatosCalendarioTrabajadorERE : Entity
    {
        public DateTime? FechaExtincion { get; set; }

        public virtual IList<PeriodoSuspReduc> PeriodosSuspReduc { get; set; }

        public decimal? PorcentajeReduccion { get; set; }

        public TipoReduccionEnum? TipoReduccion { get; set; }
        
        public TipoProcedimientoEnum TipoProcedimiento { get; set; }
	}
}
