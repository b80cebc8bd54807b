/*
 * Entity for an ERE procedure as a whole. It records the sending type, the EmpresaLaboral
 * concerned, its nature, the decision and resolution dates, the procedure's number and year,
 * territorial scope, procedure type, alleged cause, whether there was agreement, and the
 * application period. Trabajadores links the affected TrabajadorERE records, each with its own
 * TipoProcedimiento and calendar data. The empty public constructor sets nothing, so Trabajadores
 * stays null until it is assigned.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Enums.ERE;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE
{
    public class ProcedimientoERE : Entity
    {
        public ProcedimientoERE()
        {
        }

        public TipoEnvioEnum TipoEnvio { get; set; }

        public virtual EmpresaLaboral EmpresaLaboral { get; set; }

        public NaturalezaEmpresaEnum Naturaleza { get; set; }

        public bool? EmpresaConBeneficios { get; set; }

        public DateTime FechaDecisionEmpresarial { get; set; }

        public DateTime? FechaResolAutoridadLaboral { get; set; }

        public DateTime? FechaInformeAAPP { get; set; }

        public DateTime? FechaResolucionJudicial { get; set; }

        public int NumeroERE { get; set; }

        public int AnyoERE { get; set; }

        public AmbitoTerritorialEnum AmbitoTerritorial { get; set; }

        public TipoProcedimientoEnum TipoProcedimiento { get; set; }

        public CausaAlegadaEnum CausaAlegada { get; set; }

        public bool Acuerdo { get; set; }

        public DateTime PeriodoAplicacionDesde { get; set; }

        public DateTime PeriodoAplicacionHasta { get; set; }

        public virtual IList<TrabajadorERE> Trabajadores { get; set; }
    }
}
