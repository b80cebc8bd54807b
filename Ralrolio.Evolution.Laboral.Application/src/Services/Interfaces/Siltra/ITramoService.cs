/*
 * Declares one query returning Tramo entities for a date range, a TipoLiquidacionEnum and a
 * sequence of Trabajador entities; unlike the other Siltra interfaces here, it inherits no other
 * interface.
 */
using System;
using System.Collections.Generic;

using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra
{
    public interface ITramoService
    {
        IList<Tramo> GetTramos(DateTime fechaDesde, DateTime fechaHasta, TipoLiquidacionEnum tipoLiquidacion, IEnumerable<Trabajador> trabajadores);
    }
}
