/*
 * Wraps one TipoFestivoEnum value as a holiday-type record.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// Representa el Dto de TipoFestivo
    /// </summary>
    [MapFrom(typeof (TipoFestivo))]
    public class TipoFestivoDto : BaseDto
    {
        public TipoFestivoDto()
        { }


        #region Atributos

        [IsRequired]
        public TipoFestivoEnum Value { get; set; }

        #endregion

        public override string ToString()
        {
            // Prints the enum member's name, or its number when the value matches no named member.
            return Value.ToString();
        }
    }
}
