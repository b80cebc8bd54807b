using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Mensaje con el que la pantalla del trabajador pide crear una ficha de salarios de tramitación
    /// para el periodo indicado.
    /// </summary>
    public class CrearSalariosTramitacionMessage
    {
        public DateTime FechaInicio { get; set; }

        public DateTime FechaFin { get; set; }

        public DateTime FechaDevengo { get; set; }
    }
}
