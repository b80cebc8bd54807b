/*
 * Tariff group subtype holding limits for the domestic employees regime; the limit list is created
 * lazily on the first AddLimiteRegimenEmpleadosHogar call.
 */
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class GrupoTarifaRegimenEmpleadosHogar:GrupoTarifa
    {
        protected internal GrupoTarifaRegimenEmpleadosHogar()
            : base()
        {
        }
        /// <summary>
        /// Null on a new instance until a limit is added, so readers have to handle null.
        /// </summary>
        public virtual IList<LimiteRegimenEmpleadosHogar> LimitesEmpleadosHogar { get; set; }

        public GrupoTarifaRegimenEmpleadosHogar AddLimiteRegimenEmpleadosHogar(LimiteRegimenEmpleadosHogar limiteEmpleadosHogar)
        {
            if (limiteEmpleadosHogar == null) throw new ArgumentNullException("limiteEmpleadosHogar");
            if (this.LimitesEmpleadosHogar == null) this.LimitesEmpleadosHogar = new List<LimiteRegimenEmpleadosHogar>();

            this.LimitesEmpleadosHogar.Add(limiteEmpleadosHogar);

            return this;
        }
    }
}
