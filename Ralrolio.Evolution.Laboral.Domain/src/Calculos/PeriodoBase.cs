/*
 * Holds a start and end date that bound a period.
 */
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class PeriodoBase
    {
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }
    }
}
