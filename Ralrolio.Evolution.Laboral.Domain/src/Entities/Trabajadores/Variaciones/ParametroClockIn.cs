/*
 * Entity that pairs a clock-in parameter type with a day-and-hour type. It holds only these two
 * values.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    public class ParametroClockIn : Entity
    {
        public ParametroClockIn() { }
        public TipoParametroClockInEnum TipoOrigen { get; set; }
        public TipoDiaYHoraEnum TipoDestino { get; set; }
    }
}
