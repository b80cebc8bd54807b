using System;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Periodo de suspensión o reducción de jornada de un trabajador en un expediente de regulación,
    /// con los horarios de la reducción.
    /// </summary>
    [MapFrom(typeof(PeriodoSuspReduc))]
    public class PeriodoSuspReducDto : BaseDto
    {
        public DateTime Desde { get; set; }

        public DateTime Hasta { get; set; }

        public ObservableCollection<HorarioReduccionDto> HorariosReduccion { get; set; }
    }
}
