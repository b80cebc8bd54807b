/*
 * Holds a worker's settlement figures: gross annual salary including extra payments, the amount
 * for unused holidays, and the list of extra payments still pending.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    public class DatosFiniquito : Entity
    {
        public decimal SalarioBrutoAnualConPagasExtra { get; set; }
        public decimal ImporteVacacionesNoDisfrutadas { get; set; }
        public virtual IList<PagaExtraFiniquito> PagasExtrasPendientes { get; set; }
    }
}
