using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Fila de la lista de periodos de los trabajadores de un expediente de regulación para elegir los
    /// que se comunican.
    /// </summary>
    public class TrabajadorListadoERE : BaseDto
    {
        public TrabajadorListEREDto Trabajador { get; set; }

        public int IdPeriodo { get; set; }

        public bool IsSelected { get; set; }
    }
}
