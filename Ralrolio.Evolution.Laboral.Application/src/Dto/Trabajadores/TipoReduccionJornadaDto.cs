/*
 * Holds a reduction-of-hours type as a nullable enum, and its ToString gives the translated name
 * of that value, or empty text when none is set.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Tipo de reducción de jornada de los datos de afiliación.
    /// </summary>
    [MapFrom(typeof(TipoReduccionJornada))]
    public class TipoReduccionJornadaDto : BaseDto
    {
        public TipoReduccionJornadaEnum? Value { get; set; }

        public override string ToString()
        {
            // Checking HasValue first avoids reading Value.Value on null, which would throw.
            return Value.HasValue ? Value.Value.GetTranslatedValue() : string.Empty;
        }
    }
}
