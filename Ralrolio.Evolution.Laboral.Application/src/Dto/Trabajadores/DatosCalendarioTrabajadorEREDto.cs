using System;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;
using Ralrolio.Evolution.Laboral.Domain.Enums.ERE;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Calendario de un trabajador en un expediente de regulación: la extinción o los periodos de
    /// suspensión o reducción de jornada.
    /// </summary>
    [MapFrom(typeof(DatosCalendarioTrabajadorERE))]
    public class DatosCalendarioTrabajadorEREDto : BaseDto
    {
        public DateTime? FechaExtincion { get; set; }

        public ObservableCollection<PeriodoSuspReducDto> PeriodosSuspReduc { get; set; }

        public decimal? PorcentajeReduccion { get; set; }

        public TipoReduccionEnum? TipoReduccion { get; set; }

        public TipoProcedimientoEnum TipoProcedimiento { get; set; }
    }
}
