/*
 * Keeps the journal entries recorded for one company and period date. The Asientos list is not
 * initialised here, so it stays null until something assigns it.
 */
using Ralrolio.Core.Domain.Entities;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    public class HistoricoAsientoContable : Entity
    {
        public HistoricoAsientoContable()
        {
        }

        public int IdEmpresa { get; set; }

        public DateTime FechaPeriodo { get; set; }

        public virtual IList<AsientoContable> Asientos { get; set; }
    }
}
