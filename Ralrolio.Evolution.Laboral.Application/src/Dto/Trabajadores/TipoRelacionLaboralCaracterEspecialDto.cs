/*
 * Pairs a code with a TipoRelacionLaboralCaracterEspecialEnum value and shows them as "code -
 * translated value".
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Situación de desempleo-contratación de carácter especial, con su código.
    /// </summary>
    [MapFrom(typeof(TipoRelacionLaboralCaracterEspecial))]
    public class TipoRelacionLaboralCaracterEspecialDto : BaseDto
    {
        public string Codigo { get; set; }

        public TipoRelacionLaboralCaracterEspecialEnum Value { get; set; }

        public override string ToString()
        {
            // string.Format prints a null Codigo as empty text, so the result then begins with " -
            // ".
            return string.Format("{0} - {1}", Codigo, Value.GetTranslatedValue(false));
        }
    }
}
