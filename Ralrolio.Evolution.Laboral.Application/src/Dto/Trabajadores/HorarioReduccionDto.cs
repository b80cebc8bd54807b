/*
 * Holds a band's start and end as two DateTime auto-properties, mapped from the HorarioReduccion
 * entity through the MapFrom attribute.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Franja horaria de una reducción de jornada.
    /// </summary>
    [MapFrom(typeof(HorarioReduccion))]
    public class HorarioReduccionDto : BaseDto
    {
        /// <summary>
        /// Both values are non-nullable, so an unset one stays DateTime.MinValue.
        /// </summary>
        public DateTime Desde { get; set; }

        public DateTime Hasta { get; set; }
    }
}
